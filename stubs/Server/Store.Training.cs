// Part of the backend server stand-in: a patient's training. The plan (Patient.Plan, changed item
// by item by 10131), the session: started by 10231 (the plan is copied to Patient.TrainingPlan,
// whose Sumtime is the time still to train), each finished item filed as a training record by
// 10221 (its time is done), ended by 10241; a session is counted once, at its first filed item
// or at its end (a session fewer allowed, one more done). The games a headset offers for each
// training kind, and the per-item progress the training-time view shows (10451: the time trained
// today).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class Patient
    {
        /// <summary>The running session has been counted (Trainnum - 1, Comtimees + 1).</summary>
        public bool SessionCounted { get; set; }
    }

    public partial class PlanItem
    {
        public PlanItem Copy() => (PlanItem)MemberwiseClone();
    }

    /// <summary>One game a headset offers for a training kind (20431 item).</summary>
    public class Game
    {
        public uint Gameid;
        /// <summary>The training kind it plays: 0 accommodation, 1 simultaneous vision, 2 fusion, 3 stereo.</summary>
        public uint Type;
        public string Gamename;
    }

    /// <summary>One plan item's progress today (20451 item).</summary>
    public class ItemProgress
    {
        public PlanItem Item;
        /// <summary>Seconds trained on it today.</summary>
        public uint Playtime;
    }

    public enum StartResult { Ok, NoPatient, NoSessions, NoPlan }

    public partial class Store
    {
        /// <summary>
        /// The headsets' games: the accommodation kind has the E chart and six games (their ids
        /// are the app's TRAINING_GAME_ID), each other kind one game.
        /// </summary>
        public static readonly Game[] Games =
        {
            new Game { Gameid = 0, Type = 0, Gamename = "E字视标" },
            new Game { Gameid = 1, Type = 0, Gamename = "老鼠吃饼干" },
            new Game { Gameid = 2, Type = 0, Gamename = "套圈" },
            new Game { Gameid = 3, Type = 0, Gamename = "射击" },
            new Game { Gameid = 4, Type = 0, Gamename = "购物" },
            new Game { Gameid = 6, Type = 0, Gamename = "拆弹专家" },
            new Game { Gameid = 7, Type = 0, Gamename = "方块" },
            new Game { Gameid = 0, Type = 1, Gamename = "同时视" },
            new Game { Gameid = 0, Type = 2, Gamename = "融合" },
            new Game { Gameid = 0, Type = 3, Gamename = "立体视" },
        };

        /// <summary>
        /// Adds the item to the patient's plan, or replaces the item of the same training type;
        /// the simultaneous-vision kind (2x) has one item at most, as the app keeps it. False if
        /// no such patient.
        /// </summary>
        public bool ChangePlanItem(uint peopleid, PlanItem item)
        {
            return ChangePatient(peopleid, p =>
            {
                p.Plan.RemoveAll(i => i.Traintype == item.Traintype || (item.Traintype / 10 == 2 && i.Traintype / 10 == 2));
                p.Plan.Add(item);
                p.Plan.Sort((a, b) => a.Sort.CompareTo(b.Sort));
            });
        }

        /// <summary>
        /// Starts a session: refused without sessions left or without a plan. A session already
        /// under way goes on as it is.
        /// </summary>
        public StartResult StartTraining(uint peopleid, out Patient patient)
        {
            lock (Lock)
            {
                patient = GetPatient(peopleid);
                if (patient == null)
                    return StartResult.NoPatient;
                if (patient.Trainstatus == 1)
                    return StartResult.Ok;
                if (patient.Trainnum == 0)
                    return StartResult.NoSessions;
                if (patient.Plan.Count == 0)
                    return StartResult.NoPlan;
                patient.Trainstatus = 1;
                patient.SessionCounted = false;
                patient.TrainingPlan.Clear();
                patient.TrainingPlan.AddRange(patient.Plan.Select(i => i.Copy()));
                return StartResult.Ok;
            }
        }

        /// <summary>The first plan item of the kind (traintype / 10), or null.</summary>
        public PlanItem PlanItemOfKind(Patient p, uint kind)
        {
            lock (Lock)
                return p.Plan.FirstOrDefault(i => i.Traintype / 10 == kind);
        }

        /// <summary>
        /// Files a finished item: the record, the item's time done in the running session (the
        /// item of that training type, else the first of its kind with time left), and the
        /// running session counted if it was not yet. False if no such patient.
        /// </summary>
        public bool FinishItem(uint peopleid, TrainRecord record)
        {
            if (!AddTrainRecord(peopleid, record))
                return false;
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                var item = p.TrainingPlan.FirstOrDefault(i => i.Traintype == record.Traintype && i.Sumtime > 0)
                    ?? p.TrainingPlan.FirstOrDefault(i => i.Traintype / 10 == record.Traintype / 10 && i.Sumtime > 0);
                if (item != null)
                    item.Sumtime = 0;
                if (p.Trainstatus == 1)
                    CountSession(p);
                return true;
            }
        }

        /// <summary>Ends the running session; one stopped before any item was filed is counted too. False if no such patient.</summary>
        public bool EndTraining(uint peopleid)
        {
            return ChangePatient(peopleid, p =>
            {
                if (p.Trainstatus == 1)
                    CountSession(p);
                p.Trainstatus = 0;
                p.TrainingPlan.Clear();
                p.Lasttraintime = Now;
            });
        }

        private static void CountSession(Patient p)
        {
            if (p.SessionCounted)
                return;
            p.SessionCounted = true;
            if (p.Trainnum > 0)
                p.Trainnum--;
            p.Comtimees++;
        }

        /// <summary>
        /// Each plan item with the seconds trained on it today: today's training records of its
        /// training type, or of its kind when no item has the record's type (the fusion games
        /// report their type by near/far only), at most the item's time.
        /// </summary>
        public List<ItemProgress> TrainingProgress(uint peopleid)
        {
            lock (Lock)
            {
                var p = GetPatient(peopleid);
                if (p == null)
                    return new List<ItemProgress>();
                var progress = p.Plan.Select(i => new ItemProgress { Item = i }).ToList();
                uint today = (uint)new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
                foreach (var r in p.TrainRecords.Where(r => r.Createtime >= today))
                {
                    var item = progress.FirstOrDefault(i => i.Item.Traintype == r.Traintype)
                        ?? progress.FirstOrDefault(i => i.Item.Traintype / 10 == r.Traintype / 10);
                    if (item != null)
                        item.Playtime = Math.Min(item.Item.Sumtime, item.Playtime + r.Traintime);
                }
                return progress;
            }
        }
    }
}
