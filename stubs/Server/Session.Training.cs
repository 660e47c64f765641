// Part of the backend server stand-in: the training requests. Plan item change 10131, start a
// session 10231 (20231, or 20242 with the reason), the games of a training kind 10431, a finished
// item 10221 (filed as a training record), end the session 10241, pupil distance and jaw rest
// 10371, dominant eye 10381, the session's progress per item 10451. Data from Store.Training.cs;
// lists go as one _suc frame holding the items (when there are any), then the _over frame.
namespace Server
{
    public partial class Session
    {
        /// <summary>The item as stored: 20131 carries it as PLAN29 (with levelpos/verticalpos, which 10131 lacks).</summary>
        [Handles(10131)]
        private void OnPeopleTrainChange(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32();
            var item = new PlanItem
            {
                Sort = r.U32(), Traintype = r.U32(), Sumtime = r.U32(), EyeNMT = r.U32(), Ppicsize = r.U32(),
                Sightingmarktype = r.U32(), Lefteyepositive = r.U32(), Lefteyenegative = r.U32(), Righteyepositive = r.U32(),
                Righteyenegative = r.U32(), Tj_responsetime = r.U32(), Tj_locksightingmarksize = r.U32(), Tj_lockglass = r.U32(),
                Stimulatebackground = r.U32(), Tss_alternateflashingtime = r.U32(), Fusiontype = r.U32(), Speed = r.U32(),
                Fusiondivide = r.U32(), Fusionconverge = r.U32(), Stere = r.U32(), IsFlash = r.U32(), Iinhibitionarg = r.U32(),
                Stepspan = r.U32(), Npicsize = r.U32(), Picsizetype = r.U32(), Fusiontraintype = r.U32(),
            };
            bool stored = Store.ChangePlanItem(peopleid, item);
            Log($"plan of patient {peopleid}: item {item.Traintype} ({item.Sumtime} s) {(stored ? "stored" : "no such patient")}");
            Reply(request, 20131, WritePlanItem(new Wire.Writer().U32(request.UserId), peopleid, item));
        }

        [Handles(10231)]
        private void OnPeopleStartTrain(Request request)
        {
            uint peopleid = request.Body.U32();
            string mac = request.Body.Str();
            var result = Store.StartTraining(peopleid, out var p);
            Log($"start training patient {peopleid} on {mac}: {result}");
            switch (result)
            {
                case StartResult.Ok:
                    var fusion = Store.PlanItemOfKind(p, 3);
                    var stereo = Store.PlanItemOfKind(p, 4);
                    Reply(request, 20231, new Wire.Writer().U32(peopleid).Str(mac)
                        .U32(p.Exam_tongshishi).U32(p.Exam_rh_fucou).U32(p.Exam_rh_divide).U32(p.Exam_stere)
                        .Str(p.Levelpos).Str(p.Verticalpos)
                        .U32(fusion?.Fusiondivide ?? 0).U32(fusion?.Fusionconverge ?? 0).U32(stereo?.Stere ?? 0));
                    break;
                case StartResult.NoSessions:
                    Reply(request, 20242, new Wire.Writer().Str("训练次数不足，请先添加训练次数"));
                    break;
                case StartResult.NoPlan:
                    Reply(request, 20242, new Wire.Writer().Str("该用户暂无训练项目，请先添加"));
                    break;
                default:
                    Reply(request, 20242, new Wire.Writer().Str("用户不存在"));
                    break;
            }
        }

        /// <summary>The games of the kind (0 accommodation, 1 simultaneous vision, 2 fusion, 3 stereo).</summary>
        [Handles(10431)]
        private void OnGameInfo(Request request)
        {
            uint peopleid = request.Body.U32();
            uint kind = request.Body.U32();
            var items = new Wire.Writer();
            int count = 0;
            foreach (var game in Store.Games)
            {
                if (game.Type != kind)
                    continue;
                items.U32(request.UserId).U32(peopleid).U32(game.Gameid).U32(game.Type).Str(game.Gamename);
                count++;
            }
            ReplyList(request, 20431, count, items, 20432, new Wire.Writer().U32(count));
        }

        /// <summary>A finished item, as the headset's 15005 reported it: filed, then 20221 (Pid, Mac).</summary>
        [Handles(10221)]
        private void OnPeopleTrainUp(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32();
            var t = new TrainRecord { Traintype = r.U32(), Traintime = r.U32(), Sumtime = r.U32(), Accuracy = r.Str() };
            string mac = r.Str();
            uint correct = r.U32(), wrong = r.U32(), total = r.U32();
            t.Averageperiod = r.U32();
            t.Picsize = r.U32();
            t.Lefteyepositive = r.U32();
            t.Lefteyenegative = r.U32();
            t.Righteyepositive = r.U32();
            t.Righteyenegative = r.U32();
            t.Exam_tongshishi = r.U32();
            t.Exam_rh_fucou = r.U32();
            t.Exam_rh_divide = r.U32();
            t.Exam_stere = r.U32();
            t.Score = r.U32();
            t.EyeNMT = r.U32();
            r.U32(); // tj_responsetime
            r.U32(); // tj_locksightingmarksize
            r.U32(); // tj_lockglass
            r.U32(); // tss_stimulatebackground
            r.U32(); // tss_alternateflashingtime
            r.U32(); // fusiontype
            r.U32(); // sightingmarktype
            r.U32(); // speed
            t.Levelpos = r.Str();
            t.Verticalpos = r.Str();
            t.Fusiondivide = r.U32();
            t.Fusionconverge = r.U32();
            t.Stere = r.U32();
            r.U32(); // isflash
            r.U32(); // inhibitionarg
            r.U32(); // stepspan
            t.POriPicSize = r.U32();
            t.NOriPicSize = r.U32();
            t.NPicSize = r.U32();
            t.PosCorrectCount = r.U32();
            t.PosTotalCount = r.U32();
            t.PosAccuracy = r.Str();
            t.NegCorrectCount = r.U32();
            t.NegTotalCount = r.U32();
            t.NegAccuracy = r.Str();
            t.Relax = r.Str();
            t.Nervous = r.Str();
            r.U32(); // State
            t.PicsizeType = r.U32();
            t.FusionTrainType = r.U32();
            uint gameid = r.U32();
            bool filed = Store.FinishItem(peopleid, t);
            Log($"training result of patient {peopleid} on {mac}: type {t.Traintype} game {gameid}, {t.Traintime} s, " +
                $"{correct}/{total} correct ({wrong} wrong), accuracy {t.Accuracy}: {(filed ? "filed" : "no such patient")}");
            Reply(request, 20221, new Wire.Writer().U32(peopleid).Str(mac));
        }

        /// <summary>State 0: all items done; 1: stopped early.</summary>
        [Handles(10241)]
        private void OnPeopleEndTrain(Request request)
        {
            uint peopleid = request.Body.U32();
            string mac = request.Body.Str();
            uint state = request.Body.U32();
            bool ended = Store.EndTraining(peopleid);
            Log($"end training patient {peopleid} on {mac} ({(state == 0 ? "done" : "stopped")}): {(ended ? "ended" : "no such patient")}");
            Reply(request, 20241, new Wire.Writer().U32(peopleid).Str(mac));
        }

        [Handles(10371)]
        private void OnPeopleChangeJP(Request request)
        {
            uint peopleid = request.Body.U32(), jawdis = request.Body.U32(), pupillarydis = request.Body.U32();
            bool changed = Store.ChangePatient(peopleid, p =>
            {
                p.Jawdis = jawdis;
                p.Pupillarydis = pupillarydis;
            });
            Log($"patient {peopleid} jaw {jawdis}, pupil {pupillarydis}: {(changed ? "stored" : "no such patient")}");
            Reply(request, 20371, new Wire.Writer().U32(request.UserId).U32(peopleid).U32(jawdis).U32(pupillarydis));
        }

        [Handles(10381)]
        private void OnPeopleChangeDomEye(Request request)
        {
            uint peopleid = request.Body.U32(), dominanteye = request.Body.U32();
            bool changed = Store.ChangePatient(peopleid, p => p.Dominanteye = dominanteye);
            Log($"patient {peopleid} dominant eye {dominanteye}: {(changed ? "stored" : "no such patient")}");
            Reply(request, 20381, new Wire.Writer().U32(request.UserId).U32(peopleid).U32(dominanteye));
        }

        [Handles(10451)]
        private void OnPeopleTrainingInfo(Request request)
        {
            uint peopleid = request.Body.U32();
            var progress = Store.TrainingProgress(peopleid);
            var items = new Wire.Writer();
            foreach (var p in progress)
                items.U32(peopleid).U32(p.Item.Sort).U32(p.Item.Traintype).U32(p.Item.Sumtime).U32(p.Item.EyeNMT).U32(p.Playtime);
            ReplyList(request, 20451, progress.Count, items, 20452, new Wire.Writer().U32(progress.Count).U32(peopleid));
        }
    }
}
