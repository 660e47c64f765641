// Part of the backend server stand-in: its in-memory data. One partial file per domain
// (Store.Accounts.cs, ...); every read and change of shared data takes Lock.
namespace Server
{
    public partial class Store
    {
        /// <summary>Held by every method that reads or changes the store's data.</summary>
        protected readonly object Lock = new object();

        /// <summary>Staff accounts are seeded from the accounts file (a JSON array of Staff).</summary>
        public Store(string accountsPath)
        {
            LoadAccounts(accountsPath);
        }
    }
}
