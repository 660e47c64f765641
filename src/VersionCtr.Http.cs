using System;
using System.Net.Http;

namespace MyopiaControl.Scripts
{
    public partial class VersionCtr
    {
        /// <summary>
        /// Size in bytes of the file at url, from the Content-Length of a GET whose body is not
        /// read. Blocks until the headers arrive. 0 when the request fails or the length is not
        /// given, so the size shown in the update tip only leaves that file out.
        /// </summary>
        public long GetHttpLength(string url)
        {
            try
            {
                using (var client = new HttpClient())
                using (var response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult())
                {
                    response.EnsureSuccessStatusCode();
                    return response.Content.Headers.ContentLength ?? 0;
                }
            }
            catch (Exception e)
            {
                Logger.LogError($"GetHttpLength url:{url},error:{e.Message}");
                return 0;
            }
        }
    }
}
