// Part of the backend server stand-in: the records screens' data. Training records, checks,
// manual entries and recharges are kept on each patient (Store.Patients.cs); this file files
// training records and checks as 10221 and 10342 would, pages and filters them for the record
// lists, and draws the chart points (accommodation per eye and optotype, fusion, stereo) out of
// the checks. SeedRecords puts sample records on a patient (console "records PEOPLEID").
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class CheckRecord
    {
        // The optotype (index into the app's list 0.8 ... 0.1) each eye's accommodation check
        // used: the patient's check plan (10331) when the check was filed.
        public uint Exam_leftSightParam { get; set; }
        public uint Exam_rightSightParam { get; set; }
        public uint Exam_eyesSightParam { get; set; }
    }

    /// <summary>One accommodation point: a check's cycles per minute for one eye (0 left, 1 right, 2 both) at one optotype.</summary>
    public class AdjustPoint
    {
        public uint Createtime;
        public uint Period;
        public uint Eyeside;
        public uint Optotypesize;
    }

    public partial class Store
    {
        /// <summary>Files a finished training item for the patient with the current time; false if no such patient.</summary>
        public bool AddTrainRecord(uint peopleid, TrainRecord record)
        {
            return ChangePatient(peopleid, p =>
            {
                record.Createtime = Now;
                p.TrainRecords.Add(record);
            });
        }

        /// <summary>
        /// Files a finished check for the patient with a new id and the current time, noting the
        /// optotypes its plan set; false if no such patient.
        /// </summary>
        public bool AddCheckRecord(uint peopleid, CheckRecord record)
        {
            return ChangePatient(peopleid, p =>
            {
                record.Id = ++mLastRecordId;
                record.Createtime = Now;
                record.Exam_leftSightParam = p.Exam_leftSightParam;
                record.Exam_rightSightParam = p.Exam_rightSightParam;
                record.Exam_eyesSightParam = p.Exam_eyeSightParam;
                p.CheckRecords.Add(record);
            });
        }

        /// <summary>A page (1-based) of the items, and how many there are in all.</summary>
        public static List<T> Page<T>(IEnumerable<T> items, uint page, uint pageSize, out int total)
        {
            var list = items.ToList();
            total = list.Count;
            return list.Skip((int)((Math.Max(page, 1) - 1) * pageSize)).Take((int)pageSize).ToList();
        }

        /// <summary>
        /// Training records made between the two times (inclusive), newest first; kind 0 is every
        /// kind, 1-4 one kind (traintype / 10: accommodation, simultaneous vision, fusion, stereo).
        /// </summary>
        public List<TrainRecord> ListTrainRecords(uint peopleid, uint start, uint end, uint kind, uint page, uint pageSize, out int total)
        {
            lock (Lock)
            {
                var records = GetPatient(peopleid)?.TrainRecords ?? new List<TrainRecord>();
                return Page(records.Where(r => r.Createtime >= start && r.Createtime <= end && (kind == 0 || r.Traintype / 10 == kind))
                    .OrderByDescending(r => r.Createtime), page, pageSize, out total);
            }
        }

        /// <summary>Checks made between the two times (inclusive), newest first.</summary>
        public List<CheckRecord> ListCheckRecords(uint peopleid, uint start, uint end, uint page, uint pageSize, out int total)
        {
            lock (Lock)
            {
                var records = GetPatient(peopleid)?.CheckRecords ?? new List<CheckRecord>();
                return Page(records.Where(r => r.Createtime >= start && r.Createtime <= end).OrderByDescending(r => r.Createtime),
                    page, pageSize, out total);
            }
        }

        /// <summary>Manual entries made between the two times (inclusive), newest first.</summary>
        public List<ManualEntry> ListManualEntries(uint peopleid, uint start, uint end, uint page, uint pageSize, out int total)
        {
            lock (Lock)
            {
                var entries = GetPatient(peopleid)?.ManualEntries ?? new List<ManualEntry>();
                return Page(entries.Where(e => e.Createtime >= start && e.Createtime <= end).OrderByDescending(e => e.Createtime),
                    page, pageSize, out total);
            }
        }

        /// <summary>The patient's recharges, newest first.</summary>
        public List<Recharge> ListRecharges(uint peopleid, uint page, uint pageSize, out int total)
        {
            lock (Lock)
            {
                var recharges = GetPatient(peopleid)?.Recharges ?? new List<Recharge>();
                return Page(recharges.AsEnumerable().Reverse(), page, pageSize, out total);
            }
        }

        public CheckRecord GetCheckRecord(uint peopleid, uint id)
        {
            lock (Lock)
                return GetPatient(peopleid)?.CheckRecords.FirstOrDefault(r => r.Id == id);
        }

        public ManualEntry GetManualEntry(uint peopleid, uint id)
        {
            lock (Lock)
                return GetPatient(peopleid)?.ManualEntries.FirstOrDefault(e => e.Id == id);
        }

        /// <summary>The patient's checks in time order, for the charts.</summary>
        private List<CheckRecord> ChartChecks(uint peopleid)
        {
            return (GetPatient(peopleid)?.CheckRecords ?? new List<CheckRecord>()).OrderBy(r => r.Createtime).ToList();
        }

        /// <summary>
        /// Every accommodation point of the patient's checks with an accommodation part, oldest
        /// first: one per eye whose period was measured (not 999).
        /// </summary>
        public List<AdjustPoint> AdjustPoints(uint peopleid)
        {
            lock (Lock)
            {
                var points = new List<AdjustPoint>();
                foreach (var r in ChartChecks(peopleid).Where(r => r.Adjust_check == 1))
                {
                    var eyes = new[] { (r.Exam_leftperiod, r.Exam_leftSightParam), (r.Exam_rightperiod, r.Exam_rightSightParam), (r.Exam_eyesperiod, r.Exam_eyesSightParam) };
                    for (uint eye = 0; eye < eyes.Length; eye++)
                    {
                        if (eyes[eye].Item1 != 999)
                            points.Add(new AdjustPoint { Createtime = r.Createtime, Period = eyes[eye].Item1, Eyeside = eye, Optotypesize = eyes[eye].Item2 });
                    }
                }
                return points;
            }
        }

        /// <summary>The checks with a fusion part, oldest first.</summary>
        public List<CheckRecord> FusionChecks(uint peopleid)
        {
            lock (Lock)
                return ChartChecks(peopleid).Where(r => r.Fusion_check >= 1).ToList();
        }

        /// <summary>The checks with a stereo part, oldest first.</summary>
        public List<CheckRecord> StereoChecks(uint peopleid)
        {
            lock (Lock)
                return ChartChecks(peopleid).Where(r => r.Stereopsis_check == 1).ToList();
        }

        /// <summary>
        /// The console's "records PEOPLEID": files sample records for the patient as the training
        /// and check jobs would, dated over the last weeks: one training item of each kind today
        /// and an accommodation item three days ago; three checks (20 and 10 days ago and today)
        /// with accommodation (left and both eyes at optotype 0.8, right at 0.6), fusion and
        /// stereo results. Returns the line to print.
        /// </summary>
        public string SeedRecords(string args)
        {
            if (!uint.TryParse(args.Trim(), out uint peopleid) || GetPatient(peopleid) == null)
                return "usage: records PEOPLEID (a patient on file)";
            const uint Day = 86400;
            var trains = new[]
            {
                (Ago: 3 * Day, Record: new TrainRecord { Traintype = 11, Traintime = 300, Sumtime = 600, EyeNMT = 0, Picsize = 3, POriPicSize = 1, NOriPicSize = 1, NPicSize = 2, Lefteyepositive = 2, Lefteyenegative = 3, Averageperiod = 8, Accuracy = "0.8", PosAccuracy = "0.8", NegAccuracy = "0.75", Relax = "1.0", Nervous = "1.2", Score = 80 }),
                (Ago: 3600u, Record: new TrainRecord { Traintype = 11, Traintime = 600, Sumtime = 600, EyeNMT = 2, Picsize = 3, POriPicSize = 2, NOriPicSize = 2, NPicSize = 3, Lefteyepositive = 2, Lefteyenegative = 3, Righteyepositive = 4, Righteyenegative = 5, Averageperiod = 10, Accuracy = "0.9", PosAccuracy = "0.9", NegAccuracy = "0.85", Relax = "1.1", Nervous = "1.3", Score = 90 }),
                (Ago: 3000u, Record: new TrainRecord { Traintype = 21, Traintime = 300, Sumtime = 300, EyeNMT = 1, Picsize = 0, Exam_tongshishi = 2, Accuracy = "0.7", Score = 70 }),
                (Ago: 2400u, Record: new TrainRecord { Traintype = 31, Traintime = 300, Sumtime = 300, EyeNMT = 0, Picsize = 1, Exam_rh_fucou = 12, Exam_rh_divide = 6, Accuracy = "0.6", Score = 60 }),
                (Ago: 1800u, Record: new TrainRecord { Traintype = 41, Traintime = 300, Sumtime = 300, EyeNMT = 1, Exam_stere = 100, Accuracy = "0.95", Score = 95 }),
            };
            lock (Lock)
            {
                foreach (var t in trains)
                {
                    AddTrainRecord(peopleid, t.Record);
                    t.Record.Createtime -= t.Ago;
                }
            }
            var checks = new[]
            {
                (Ago: 20 * Day, Left: 6u, Right: 5u, Both: 8u, Fucou: 10u, Divide: 4u, Stere: 400u),
                (Ago: 10 * Day, Left: 8u, Right: 7u, Both: 10u, Fucou: 14u, Divide: 6u, Stere: 200u),
                (Ago: 600u, Left: 11u, Right: 9u, Both: 12u, Fucou: 18u, Divide: 8u, Stere: 100u),
            };
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                p.Exam_leftSightParam = 0;
                p.Exam_rightSightParam = 2;
                p.Exam_eyeSightParam = 0;
                foreach (var c in checks)
                {
                    var record = new CheckRecord
                    {
                        Adjust_check = 1, Simultaneousvision_check = 1, Fusion_check = 1, Stereopsis_check = 1, Nra_pra_check = 0, Eyepos_check = 1,
                        Exam_leftperiod = c.Left, Exam_rightperiod = c.Right, Exam_eyesperiod = c.Both,
                        Exam_leftposcorrectnum = c.Left, Exam_leftnegcorrectnum = c.Left, Exam_rightposcorrectnum = c.Right,
                        Exam_rightnegcorrectnum = c.Right, Exam_eyesposcorrectnum = c.Both, Exam_eyesnegcorrectnum = c.Both,
                        Exam_tongshishi = 2, Exam_rh_fucou = c.Fucou, Exam_rh_divide = c.Divide, Exam_stere = c.Stere, Exam_nra = 999, Exam_pra = 999,
                        LeftPosAveResTime = "2.1", LeftNegAveResTime = "2.4", RightPosAveResTime = "2.2", RightNegAveResTime = "2.6",
                        BothPosAveResTime = "1.9", BothNegAveResTime = "2.0", Levelpos = "3", Verticalpos = "999",
                        Exam_rh_fuzzyfucou = 999, Exam_rh_fuzzydivide = 999, Exam_rh_restorefucou = 999, Exam_rh_restoredivide = 999,
                        Exam_nrapic = 999, Exam_prapic = 999, Adjusttime = 60, CheckMac = "",
                    };
                    AddCheckRecord(peopleid, record);
                    record.Createtime -= c.Ago;
                }
            }
            return $"records for patient {peopleid}: {trains.Length} training items, {checks.Length} checks";
        }
    }
}
