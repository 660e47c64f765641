// Part of the backend server stand-in: the patients (people) of each staff account, with their
// training plan and records. A patient is on file once (its phone is unique); each staff account
// lists the patients it added or imported by phone and SMS code. Names follow the wire fields
// (first letter upper-cased, as the app's PlayerUnit does); records are kept per patient, in
// lists the records, training and check requests fill and read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Server
{
    public partial class Staff
    {
        /// <summary>This account's patients, in the order they were added or imported.</summary>
        [JsonIgnore]
        public List<Patient> Patients { get; } = new List<Patient>();
    }

    public partial class Patient
    {
        public uint Peopleid { get; set; }
        public string Telphone { get; set; } = "";
        public string Realname { get; set; } = "";
        public string Sex { get; set; } = "";
        /// <summary>Unix seconds.</summary>
        public uint Birthday { get; set; }

        // EYE10, in wire order: naked-eye and corrected acuity, then refraction (sphere, cylinder).
        public string Lrighteye { get; set; } = "";
        public string Llefteye { get; set; } = "";
        public string Jrighteye { get; set; } = "";
        public string Jlefteye { get; set; } = "";
        public string Ldc { get; set; } = "";
        public string Lds { get; set; } = "";
        public string Lquguang { get; set; } = "";
        public string Rquguang { get; set; } = "";
        public string Rdc { get; set; } = "";
        public string Rds { get; set; } = "";

        public uint Jawdis { get; set; }
        public uint Pupillarydis { get; set; }
        /// <summary>Rest time between sessions, in seconds.</summary>
        public uint Intervalbreaktime { get; set; }

        /// <summary>Sessions still allowed: recharges add, each session started takes one.</summary>
        public uint Trainnum { get; set; }
        /// <summary>Sessions done.</summary>
        public uint Comtimees { get; set; }
        /// <summary>1 while a training session runs.</summary>
        public uint Trainstatus { get; set; }
        /// <summary>1 while a check runs.</summary>
        public uint Checkstatus { get; set; }
        /// <summary>Days left before the next check is allowed.</summary>
        public uint Checkdays { get; set; }
        /// <summary>Unix seconds of the last session's end.</summary>
        public uint Lasttraintime { get; set; }

        // Latest check results and check settings, as 20121 carries them.
        public uint Exam_tongshishi { get; set; }
        public uint Exam_rh_fucou { get; set; }
        public uint Exam_rh_divide { get; set; }
        public uint Exam_stere { get; set; }
        public uint Exam_leftSightParam { get; set; }
        public uint Exam_rightSightParam { get; set; }
        public uint Exam_eyeSightParam { get; set; }
        public uint Dominanteye { get; set; }
        public string Levelpos { get; set; } = "";
        public string Verticalpos { get; set; } = "";
        public uint Rightsort { get; set; }
        public uint Leftsort { get; set; }
        public uint Eyesort { get; set; }
        public uint Adjusttime { get; set; }
        public uint Is_horizontal { get; set; }
        public uint Is_vertical { get; set; }
        public uint Nra_pra_picsize { get; set; }

        /// <summary>The training plan (20141 items), in sort order.</summary>
        public List<PlanItem> Plan { get; } = new List<PlanItem>();
        /// <summary>The running session's items, Sumtime being the time still to train (20145 items).</summary>
        public List<PlanItem> TrainingPlan { get; } = new List<PlanItem>();
        public List<TrainRecord> TrainRecords { get; } = new List<TrainRecord>();
        public List<CheckRecord> CheckRecords { get; } = new List<CheckRecord>();
        public List<ManualEntry> ManualEntries { get; } = new List<ManualEntry>();
        public List<Recharge> Recharges { get; } = new List<Recharge>();
    }

    /// <summary>One training item of a plan (PLAN29 without its peopleid).</summary>
    public partial class PlanItem
    {
        public uint Sort { get; set; }
        public uint Traintype { get; set; }
        public uint Sumtime { get; set; }
        public uint EyeNMT { get; set; }
        public uint Ppicsize { get; set; }
        public uint Sightingmarktype { get; set; }
        public uint Lefteyepositive { get; set; }
        public uint Lefteyenegative { get; set; }
        public uint Righteyepositive { get; set; }
        public uint Righteyenegative { get; set; }
        public uint Tj_responsetime { get; set; }
        public uint Tj_locksightingmarksize { get; set; }
        public uint Tj_lockglass { get; set; }
        public uint Stimulatebackground { get; set; }
        public uint Tss_alternateflashingtime { get; set; }
        public uint Fusiontype { get; set; }
        public uint Speed { get; set; }
        public string Levelpos { get; set; } = "";
        public string Verticalpos { get; set; } = "";
        public uint Fusiondivide { get; set; }
        public uint Fusionconverge { get; set; }
        public uint Stere { get; set; }
        public uint IsFlash { get; set; }
        public uint Iinhibitionarg { get; set; }
        public uint Stepspan { get; set; }
        public uint Npicsize { get; set; }
        public uint Picsizetype { get; set; }
        public uint Fusiontraintype { get; set; }
    }

    /// <summary>One finished training item (a 20191 item without its userid and peopleid).</summary>
    public partial class TrainRecord
    {
        public uint Createtime { get; set; }
        public uint Traintype { get; set; }
        public uint Traintime { get; set; }
        public uint Sumtime { get; set; }
        public uint EyeNMT { get; set; }
        public uint Picsize { get; set; }
        public uint Lefteyepositive { get; set; }
        public uint Lefteyenegative { get; set; }
        public uint Righteyepositive { get; set; }
        public uint Righteyenegative { get; set; }
        public uint Averageperiod { get; set; }
        public uint Exam_tongshishi { get; set; }
        public uint Exam_rh_fucou { get; set; }
        public uint Exam_rh_divide { get; set; }
        public uint Exam_stere { get; set; }
        public string Accuracy { get; set; } = "0";
        public uint Score { get; set; }
        public string Levelpos { get; set; } = "";
        public string Verticalpos { get; set; } = "";
        public uint Fusiondivide { get; set; }
        public uint Fusionconverge { get; set; }
        public uint Stere { get; set; }
        public uint POriPicSize { get; set; }
        public uint NOriPicSize { get; set; }
        public uint NPicSize { get; set; }
        public uint PosCorrectCount { get; set; }
        public uint PosTotalCount { get; set; }
        public string PosAccuracy { get; set; } = "0";
        public uint NegCorrectCount { get; set; }
        public uint NegTotalCount { get; set; }
        public string NegAccuracy { get; set; } = "0";
        public string Relax { get; set; } = "";
        public string Nervous { get; set; } = "";
        public uint PicsizeType { get; set; }
        public uint FusionTrainType { get; set; }
    }

    /// <summary>One finished check: the 10342 upload (999 = not measured), with its id and time.</summary>
    public partial class CheckRecord
    {
        public uint Id { get; set; }
        public uint Createtime { get; set; }
        public uint Adjust_check { get; set; }
        public uint Simultaneousvision_check { get; set; }
        public uint Fusion_check { get; set; }
        public uint Stereopsis_check { get; set; }
        public uint Nra_pra_check { get; set; }
        public uint Exam_leftperiod { get; set; }
        public uint Exam_rightperiod { get; set; }
        public uint Exam_eyesperiod { get; set; }
        public uint Exam_leftposcorrectnum { get; set; }
        public uint Exam_leftnegcorrectnum { get; set; }
        public uint Exam_rightposcorrectnum { get; set; }
        public uint Exam_rightnegcorrectnum { get; set; }
        public uint Exam_eyesposcorrectnum { get; set; }
        public uint Exam_eyesnegcorrectnum { get; set; }
        public uint Exam_tongshishi { get; set; }
        public uint Exam_rh_fucou { get; set; }
        public uint Exam_rh_divide { get; set; }
        public uint Exam_stere { get; set; }
        public uint Exam_nra { get; set; }
        public uint Exam_pra { get; set; }
        public string LeftPosAveResTime { get; set; } = "";
        public string LeftNegAveResTime { get; set; } = "";
        public string RightPosAveResTime { get; set; } = "";
        public string RightNegAveResTime { get; set; } = "";
        public string BothPosAveResTime { get; set; } = "";
        public string BothNegAveResTime { get; set; } = "";
        public uint Eyepos_check { get; set; }
        public string Levelpos { get; set; } = "";
        public string Verticalpos { get; set; } = "";
        public uint Rightsort { get; set; }
        public uint Leftsort { get; set; }
        public uint Eyesort { get; set; }
        public uint Exam_nrapic { get; set; }
        public uint Exam_prapic { get; set; }
        public uint Rhpictype { get; set; }
        public uint Adjusttime { get; set; }
        public uint Is_horizontal { get; set; }
        public uint Is_vertical { get; set; }
        public uint Nra_pra_picsize { get; set; }
        public uint Exam_rh_fuzzyfucou { get; set; }
        public uint Exam_rh_fuzzydivide { get; set; }
        public uint Exam_rh_restorefucou { get; set; }
        public uint Exam_rh_restoredivide { get; set; }
        public uint CheckIndex { get; set; }
        public string CheckMac { get; set; } = "";
    }

    /// <summary>One manually entered exam (10401): MAN13 values and their MAN13ARG texts.</summary>
    public partial class ManualEntry
    {
        public uint Id { get; set; }
        public uint Createtime { get; set; }
        public uint Hirschbeng { get; set; }
        public uint Covertest { get; set; }
        public uint Dlp { get; set; }
        public uint Nlp { get; set; }
        public uint Aca { get; set; }
        public uint Bcc { get; set; }
        public uint Nrapra { get; set; }
        public uint Amp { get; set; }
        public uint Senadjustment { get; set; }
        public uint Npc { get; set; }
        public uint Rifr { get; set; }
        public uint Crfr { get; set; }
        public uint Worth4 { get; set; }
        public string Hirschbengarg { get; set; } = "";
        public string Covertestarg { get; set; } = "";
        public string Dlparg { get; set; } = "";
        public string Nlparg { get; set; } = "";
        public string Acaarg { get; set; } = "";
        public string Bccarg { get; set; } = "";
        public string Nrapraarg { get; set; } = "";
        public string Amparg { get; set; } = "";
        public string Senadjustmentarg { get; set; } = "";
        public string Npcarg { get; set; } = "";
        public string Rifrarg { get; set; } = "";
        public string Crfrarg { get; set; } = "";
        public string Worth4arg { get; set; } = "";
    }

    /// <summary>Sessions added to a patient (10211).</summary>
    public partial class Recharge
    {
        public uint Createtime { get; set; }
        public uint Paynum { get; set; }
    }

    public enum UpdateResult { Ok, PhoneTaken, NoPatient }

    public partial class Store
    {
        private readonly List<Patient> mPatients = new List<Patient>();
        private readonly Dictionary<uint, (uint Peopleid, string Code)> mBindCodes = new Dictionary<uint, (uint, string)>();
        private uint mLastPatientId;
        private uint mLastCodeId;
        private uint mLastRecordId;

        /// <summary>Any patient on file, whichever accounts list it; null if none.</summary>
        public Patient GetPatient(uint peopleid)
        {
            lock (Lock)
                return mPatients.FirstOrDefault(p => p.Peopleid == peopleid);
        }

        /// <summary>Applies the change to the patient; false if no such patient.</summary>
        public bool ChangePatient(uint peopleid, Action<Patient> change)
        {
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                if (p == null)
                    return false;
                change(p);
                return true;
            }
        }

        /// <summary>
        /// A page (1-based) of the account's patients whose name or phone contains the filter,
        /// newest first, and how many match in all.
        /// </summary>
        public List<Patient> ListPatients(uint staffId, string filter, uint page, uint pageSize, out int total)
        {
            lock (Lock)
            {
                return Page(GetStaff(staffId).Patients.AsEnumerable().Reverse()
                    .Where(p => filter == "" || p.Realname.Contains(filter) || p.Telphone.Contains(filter)), page, pageSize, out total);
            }
        }

        /// <summary>A page (1-based) of the patient's plan, and its length; empty if no such patient.</summary>
        public List<PlanItem> GetPlan(uint peopleid, uint page, uint pageSize, out int total)
        {
            lock (Lock)
                return Page(GetPatient(peopleid)?.Plan ?? new List<PlanItem>(), page, pageSize, out total);
        }

        /// <summary>The running session's items; empty if no such patient.</summary>
        public PlanItem[] GetTrainingPlan(uint peopleid)
        {
            lock (Lock)
                return GetPatient(peopleid)?.TrainingPlan.ToArray() ?? new PlanItem[0];
        }

        /// <summary>Puts a new patient on file and on the account's list: false if its phone is on file.</summary>
        public bool AddPatient(uint staffId, Patient patient)
        {
            lock (Lock)
            {
                if (mPatients.Any(p => p.Telphone == patient.Telphone))
                    return false;
                patient.Peopleid = ++mLastPatientId;
                mPatients.Add(patient);
                GetStaff(staffId).Patients.Add(patient);
                return true;
            }
        }

        /// <summary>Any patient on file with this phone, or null.</summary>
        public Patient FindPatientByPhone(string telphone)
        {
            lock (Lock)
                return mPatients.FirstOrDefault(p => p.Telphone == telphone);
        }

        /// <summary>
        /// Saves what the edit form sends (10111): details, eye data, distances, rest time and the
        /// two state flags. The phone may not be another patient's.
        /// </summary>
        public UpdateResult UpdatePatient(Patient edited)
        {
            lock (Lock)
            {
                var p = GetPatient(edited.Peopleid);
                if (p == null)
                    return UpdateResult.NoPatient;
                if (mPatients.Any(o => o != p && o.Telphone == edited.Telphone))
                    return UpdateResult.PhoneTaken;
                p.Telphone = edited.Telphone;
                p.Realname = edited.Realname;
                p.Sex = edited.Sex;
                p.Birthday = edited.Birthday;
                p.Lrighteye = edited.Lrighteye;
                p.Llefteye = edited.Llefteye;
                p.Jrighteye = edited.Jrighteye;
                p.Jlefteye = edited.Jlefteye;
                p.Ldc = edited.Ldc;
                p.Lds = edited.Lds;
                p.Lquguang = edited.Lquguang;
                p.Rquguang = edited.Rquguang;
                p.Rdc = edited.Rdc;
                p.Rds = edited.Rds;
                p.Jawdis = edited.Jawdis;
                p.Pupillarydis = edited.Pupillarydis;
                p.Intervalbreaktime = edited.Intervalbreaktime;
                p.Checkstatus = edited.Checkstatus;
                p.Trainstatus = edited.Trainstatus;
                return UpdateResult.Ok;
            }
        }

        /// <summary>
        /// Takes the patient off the account's list; a patient no account lists any more leaves
        /// the file (its phone becomes free). False if the account does not list it.
        /// </summary>
        public bool DeletePatient(uint staffId, uint peopleid)
        {
            lock (Lock)
            {
                var staff = GetStaff(staffId);
                var p = staff.Patients.FirstOrDefault(o => o.Peopleid == peopleid);
                if (p == null)
                    return false;
                staff.Patients.Remove(p);
                if (!mStaff.Any(s => s.Patients.Contains(p)))
                    mPatients.Remove(p);
                return true;
            }
        }

        /// <summary>Adds sessions and records the recharge; returns the sessions now allowed, or null if no such patient.</summary>
        public uint? Recharge(uint peopleid, uint paynum)
        {
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                if (p == null)
                    return null;
                p.Trainnum += paynum;
                p.Recharges.Add(new Recharge { Createtime = Now, Paynum = paynum });
                return p.Trainnum;
            }
        }

        /// <summary>Keeps a code sent by SMS to a patient's phone; returns its id.</summary>
        public uint AddBindCode(uint peopleid, string code)
        {
            lock (Lock)
            {
                mBindCodes[++mLastCodeId] = (peopleid, code);
                return mLastCodeId;
            }
        }

        /// <summary>
        /// With the code sent for this patient under this id, puts the patient on the account's
        /// list (once) and spends the code; false for any other code.
        /// </summary>
        public bool BindPatient(uint staffId, uint peopleid, string code, uint codeId)
        {
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                if (p == null || !mBindCodes.TryGetValue(codeId, out var sent) || sent != (peopleid, code))
                    return false;
                mBindCodes.Remove(codeId);
                var patients = GetStaff(staffId).Patients;
                if (!patients.Contains(p))
                    patients.Add(p);
                return true;
            }
        }

        /// <summary>Files a manually entered exam for the patient, with a new id and the current time; false if no such patient.</summary>
        public bool AddManualEntry(uint peopleid, ManualEntry entry)
        {
            return ChangePatient(peopleid, p =>
            {
                entry.Id = ++mLastRecordId;
                entry.Createtime = Now;
                p.ManualEntries.Add(entry);
            });
        }

        /// <summary>
        /// The console's "patient ACCOUNT PHONE NAME [training]": puts a patient on file for that
        /// account; "training" makes it one whose session runs (a one-item plan, started). Returns
        /// the line to print.
        /// </summary>
        public string SeedPatient(string args)
        {
            string[] parts = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                return "usage: patient ACCOUNT PHONE NAME [training]";
            Staff staff;
            lock (Lock)
                staff = mStaff.FirstOrDefault(s => s.Account == parts[0]);
            if (staff == null)
                return $"no account {parts[0]}";
            // As the add form would send them: born 2015-06-01 (local time), acuity 1.5, pupil
            // distance 60 mm (52 + 8), jaw 84 mm (84 + 0 half-mm steps), 10 min rest; 10 sessions.
            var patient = new Patient
            {
                Telphone = parts[1], Realname = parts[2], Sex = "男",
                Birthday = (uint)new DateTimeOffset(new DateTime(2015, 6, 1)).ToUnixTimeSeconds(),
                Lrighteye = "1.5", Llefteye = "1.5", Jrighteye = "1.5", Jlefteye = "1.5",
                Pupillarydis = 8, Intervalbreaktime = 600, Trainnum = 10,
            };
            if (parts.Length > 3 && parts[3] == "training")
            {
                patient.Trainstatus = 1;
                patient.Plan.Add(new PlanItem { Sort = 1, Traintype = 11, Sumtime = 600 });
                patient.TrainingPlan.Add(new PlanItem { Sort = 1, Traintype = 11, Sumtime = 600 });
            }
            if (!AddPatient(staff.Id, patient))
                return $"phone {parts[1]} is on file";
            return $"patient {patient.Peopleid} {patient.Realname} {patient.Telphone} on file for {staff.Account}";
        }
    }
}
