// Part of the backend server stand-in: a patient's vision check. 10331 stores the check plan the
// tablet configured (CHKPLAN) on the patient, keeps the chosen settings as the patient's own (the
// eyes' optotypes and order, the accommodation time, the eye-position directions, the NRA/PRA
// optotype) and puts the patient in checking (Checkstatus 1) under a new check index; a check
// already under way goes on with its stored plan. 10342 files the finished check once per check
// index (AddCheckRecord), keeps its measured results as the patient's latest and ends checking with
// the next check allowed CheckIntervalDays later; 10345 ends a check early (nothing filed).
using System.Linq;

namespace Server
{
    /// <summary>A check plan as 20331/20335 carry it (CHKPLAN without peopleid, checkstate and checkdays).</summary>
    public class CheckPlan
    {
        // Set by the server: the accommodation check's optotype size and lenses, its time (the
        // tablet's choice), the blend check's picture size and sweep speed.
        public uint Tjpicsize = 3;
        public uint Leftposmirror = 2;
        public uint Leftnegmirror = 3;
        public uint Rightposmirror = 2;
        public uint Rightnegmirror = 3;
        public uint Tjchecktime;
        public uint Rhpicsize = 1;
        public uint Speed = 8;
        // As the tablet sent them (10331).
        public uint Adjust_check;
        public uint Simultaneousvision_check;
        public uint Fusion_check;
        public uint Stereopsis_check;
        public uint Nra_pra_check;
        public uint Exam_leftSightParam;
        public uint Exam_rightSightParam;
        public uint Exam_eyeSightParam;
        public uint Eyepos_check;
        public uint Rightsort;
        public uint Leftsort;
        public uint Eyesort;
        public uint Adjusttime;
        public uint Is_horizontal;
        public uint Is_vertical;
        public uint Nra_pra_picsize;
        public string Sort = "";
        public uint CheckIndex;
    }

    public partial class Patient
    {
        /// <summary>The running check's plan (null when not checking).</summary>
        public CheckPlan CheckPlan { get; set; }
    }

    public enum CheckResult { Ok, NoPatient, Training }

    public partial class Store
    {
        /// <summary>Days after a finished check before the next one is allowed.</summary>
        public const uint CheckIntervalDays = 7;

        private uint mLastCheckIndex;

        /// <summary>
        /// Starts a check with the plan (its time and CheckIndex are set here), refused for a
        /// patient whose training runs; a check already under way goes on with its own plan. The
        /// plan that runs is the patient's CheckPlan.
        /// </summary>
        public CheckResult StartCheck(uint peopleid, CheckPlan plan, out Patient patient)
        {
            lock (Lock)
            {
                patient = GetPatient(peopleid);
                if (patient == null)
                    return CheckResult.NoPatient;
                if (patient.Trainstatus == 1)
                    return CheckResult.Training;
                if (patient.Checkstatus == 1 && patient.CheckPlan != null)
                    return CheckResult.Ok;
                plan.Tjchecktime = plan.Adjusttime;
                plan.CheckIndex = ++mLastCheckIndex;
                patient.CheckPlan = plan;
                patient.Checkstatus = 1;
                patient.Exam_leftSightParam = plan.Exam_leftSightParam;
                patient.Exam_rightSightParam = plan.Exam_rightSightParam;
                patient.Exam_eyeSightParam = plan.Exam_eyeSightParam;
                patient.Rightsort = plan.Rightsort;
                patient.Leftsort = plan.Leftsort;
                patient.Eyesort = plan.Eyesort;
                patient.Adjusttime = plan.Adjusttime;
                patient.Is_horizontal = plan.Is_horizontal;
                patient.Is_vertical = plan.Is_vertical;
                patient.Nra_pra_picsize = plan.Nra_pra_picsize;
                return CheckResult.Ok;
            }
        }

        /// <summary>
        /// Files a finished check (10342) and ends checking. False when a check of that index was
        /// filed already (the tablet sent it again): nothing changes. Null if no such patient.
        /// </summary>
        public bool? FinishCheck(uint peopleid, CheckRecord record, out Patient patient)
        {
            lock (Lock)
            {
                patient = GetPatient(peopleid);
                if (patient == null)
                    return null;
                if (patient.CheckRecords.Any(r => r.CheckIndex == record.CheckIndex))
                    return false;
                AddCheckRecord(peopleid, record);
                var p = patient;
                if (record.Simultaneousvision_check == 1)
                    p.Exam_tongshishi = record.Exam_tongshishi;
                if (record.Fusion_check >= 1)
                {
                    p.Exam_rh_fucou = record.Exam_rh_fucou;
                    p.Exam_rh_divide = record.Exam_rh_divide;
                }
                if (record.Stereopsis_check == 1)
                    p.Exam_stere = record.Exam_stere;
                if (record.Eyepos_check == 1)
                {
                    p.Levelpos = record.Levelpos;
                    p.Verticalpos = record.Verticalpos;
                }
                p.Checkstatus = 0;
                p.CheckPlan = null;
                p.Checkdays = CheckIntervalDays;
                return true;
            }
        }

        /// <summary>Ends a running check without filing anything; false if no such patient.</summary>
        public bool EndCheck(uint peopleid, out Patient patient)
        {
            lock (Lock)
            {
                patient = GetPatient(peopleid);
                if (patient == null)
                    return false;
                patient.Checkstatus = 0;
                patient.CheckPlan = null;
                return true;
            }
        }
    }
}
