// Part of the backend server stand-in: the records screens' requests. Training records 10191,
// recharges 10201, checks 10351 and one check 10355, manual entries 10411 and one entry 10421,
// and the check charts: accommodation 10361 (with the eye/optotype pairs it has) and 10365 (one
// pair), fusion 10171, stereo 10181. Data from Store.Records.cs; lists go as one _suc frame
// holding the page's items, then the _over frame.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class Session
    {
        [Handles(10191)]
        private void OnPeopleTrainList(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32(), start = r.U32(), end = r.U32(), page = r.U32(), pageSize = r.U32(), kind = r.U32();
            var records = Store.ListTrainRecords(peopleid, start, end, kind, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var t in records)
            {
                items.U32(request.UserId).U32(peopleid).U32(t.Createtime).U32(t.Traintype).U32(t.Traintime).U32(t.Sumtime)
                    .U32(t.EyeNMT).U32(t.Picsize).U32(t.Lefteyepositive).U32(t.Lefteyenegative).U32(t.Righteyepositive)
                    .U32(t.Righteyenegative).U32(t.Averageperiod).U32(t.Exam_tongshishi).U32(t.Exam_rh_fucou).U32(t.Exam_rh_divide)
                    .U32(t.Exam_stere).Str(t.Accuracy).U32(t.Score).Str(t.Levelpos).Str(t.Verticalpos).U32(t.Fusiondivide)
                    .U32(t.Fusionconverge).U32(t.Stere).U32(t.POriPicSize).U32(t.NOriPicSize).U32(t.NPicSize)
                    .U32(t.PosCorrectCount).U32(t.PosTotalCount).Str(t.PosAccuracy).U32(t.NegCorrectCount).U32(t.NegTotalCount)
                    .Str(t.NegAccuracy).Str(t.Relax).Str(t.Nervous).U32(t.PicsizeType).U32(t.FusionTrainType);
            }
            ReplyList(request, 20191, records.Count, items, 20192, new Wire.Writer().U32(total));
        }

        [Handles(10201)]
        private void OnPeopleRechargeList(Request request)
        {
            uint peopleid = request.Body.U32(), page = request.Body.U32(), pageSize = request.Body.U32();
            var recharges = Store.ListRecharges(peopleid, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var c in recharges)
                items.U32(request.UserId).U32(peopleid).U32(c.Createtime).U32(c.Paynum);
            ReplyList(request, 20201, recharges.Count, items, 20202, new Wire.Writer().U32(total));
        }

        [Handles(10351)]
        private void OnPeopleCheckList(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32(), start = r.U32(), end = r.U32(), page = r.U32(), pageSize = r.U32();
            var checks = Store.ListCheckRecords(peopleid, start, end, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var c in checks)
            {
                items.U32(request.UserId).U32(peopleid).U32(c.Id).U32(c.Createtime).U32(c.Exam_leftperiod).U32(c.Exam_rightperiod)
                    .U32(c.Exam_eyesperiod).U32(c.Exam_tongshishi).U32(c.Exam_rh_fucou).U32(c.Exam_rh_divide).U32(c.Exam_stere)
                    .U32(c.Exam_nra).U32(c.Exam_pra).Str(c.Levelpos).Str(c.Verticalpos);
            }
            ReplyList(request, 20351, checks.Count, items, 20352, new Wire.Writer().U32(total));
        }

        /// <summary>
        /// One check with the patient's details as they are now. The upload carries no
        /// difficult-lens verdicts or advice texts, so those go blank (0, ""); each eye's pass
        /// times are its average response times with the positive and the negative lens
        /// ("999/999" when not measured). An id not on file is answered with an empty check.
        /// </summary>
        [Handles(10355)]
        private void OnPeopleCheckId(Request request)
        {
            uint peopleid = request.Body.U32(), id = request.Body.U32();
            var c = Store.GetCheckRecord(peopleid, id) ?? new CheckRecord { Id = id };
            var body = WritePatientHeader(request, peopleid, c.Createtime)
                .U32(c.Exam_leftSightParam).U32(c.Exam_rightSightParam).U32(c.Exam_eyesSightParam)
                .U32(c.Exam_leftperiod).U32(c.Exam_rightperiod).U32(c.Exam_eyesperiod)
                .U32(c.Exam_leftposcorrectnum).U32(c.Exam_leftnegcorrectnum).U32(c.Exam_rightposcorrectnum)
                .U32(c.Exam_rightnegcorrectnum).U32(c.Exam_eyesposcorrectnum).U32(c.Exam_eyesnegcorrectnum)
                .U32(c.Exam_tongshishi).U32(c.Exam_rh_fucou).U32(c.Exam_rh_divide).U32(c.Exam_stere).U32(c.Exam_nra).U32(c.Exam_pra)
                .U32(0).U32(0).U32(0)
                .Str(c.Levelpos).Str(c.Verticalpos).U32(c.Rightsort).U32(c.Leftsort).U32(c.Eyesort);
            for (int i = 0; i < 10; i++)
                body.Str("");
            body.U32(c.Adjusttime).U32(c.Is_horizontal).U32(c.Is_vertical).U32(c.Nra_pra_picsize)
                .U32(c.Exam_rh_fuzzyfucou).U32(c.Exam_rh_fuzzydivide).U32(c.Exam_rh_restorefucou).U32(c.Exam_rh_restoredivide)
                .Str(PassTimes(c.LeftPosAveResTime, c.LeftNegAveResTime)).Str(PassTimes(c.RightPosAveResTime, c.RightNegAveResTime))
                .Str(PassTimes(c.BothPosAveResTime, c.BothNegAveResTime));
            Reply(request, 20355, body);
        }

        /// <summary>What a record's reply starts with: userid, peopleid, the record's time, then the patient's details as they are now (empty for a patient not on file).</summary>
        private Wire.Writer WritePatientHeader(Request request, uint peopleid, uint createtime)
        {
            var p = Store.GetPatient(peopleid) ?? new Patient { Peopleid = peopleid };
            var body = new Wire.Writer().U32(request.UserId).U32(peopleid).U32(createtime).Str(p.Realname).Str(p.Sex)
                .U32(p.Birthday).Str(p.Telphone);
            return WriteEye10(body, p);
        }

        private static string PassTimes(string pos, string neg)
        {
            return (pos == "" ? "999" : pos) + "/" + (neg == "" ? "999" : neg);
        }

        [Handles(10411)]
        private void OnManualEntryList(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32(), start = r.U32(), end = r.U32(), page = r.U32(), pageSize = r.U32();
            var entries = Store.ListManualEntries(peopleid, start, end, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var e in entries)
                items.U32(request.UserId).U32(peopleid).U32(e.Id).U32(e.Createtime);
            ReplyList(request, 20411, entries.Count, items, 20412, new Wire.Writer().U32(total));
        }

        /// <summary>One manual entry with the patient's details as they are now; an id not on file is answered with an empty entry.</summary>
        [Handles(10421)]
        private void OnManualEntryId(Request request)
        {
            uint peopleid = request.Body.U32(), id = request.Body.U32();
            var e = Store.GetManualEntry(peopleid, id) ?? new ManualEntry { Id = id };
            var body = WritePatientHeader(request, peopleid, e.Createtime)
                .U32(e.Hirschbeng).U32(e.Covertest).U32(e.Dlp).U32(e.Nlp).U32(e.Aca).U32(e.Bcc).U32(e.Nrapra).U32(e.Amp)
                .U32(e.Senadjustment).U32(e.Npc).U32(e.Rifr).U32(e.Crfr).U32(e.Worth4)
                .Str(e.Hirschbengarg).Str(e.Covertestarg).Str(e.Dlparg).Str(e.Nlparg).Str(e.Acaarg).Str(e.Bccarg).Str(e.Nrapraarg)
                .Str(e.Amparg).Str(e.Senadjustmentarg).Str(e.Npcarg).Str(e.Rifrarg).Str(e.Crfrarg).Str(e.Worth4arg);
            Reply(request, 20421, body);
        }

        /// <summary>
        /// A page of accommodation points (20361, kept for the request's own reply; the app draws
        /// from 10365), preceded by every eye/optotype pair the patient has points for (20363 +
        /// 20364), which the app turns into its eye and optotype filters.
        /// </summary>
        [Handles(10361)]
        private void OnPeopleAdjustList(Request request)
        {
            uint peopleid = request.Body.U32(), page = request.Body.U32(), pageSize = request.Body.U32();
            var points = Store.AdjustPoints(peopleid);
            var pairs = points.GroupBy(a => (a.Eyeside, a.Optotypesize)).OrderBy(g => g.Key)
                .Select(g => g.Last()).ToList();
            var pairItems = new Wire.Writer();
            foreach (var a in pairs)
                pairItems.U32(request.UserId).U32(peopleid).U32(a.Createtime).U32(a.Eyeside).U32(a.Optotypesize);
            ReplyList(request, 20363, pairs.Count, pairItems, 20364, new Wire.Writer().U32(pairs.Count));
            var shown = Store.Page(points, page, pageSize, out int total);
            ReplyList(request, 20361, shown.Count, WriteAdjustPoints(request, peopleid, shown), 20362, new Wire.Writer().U32(total));
        }

        /// <summary>
        /// A page of one eye's accommodation points at one optotype, oldest first. A pair the
        /// patient has no points for is answered with the first pair it has (in 20364's order):
        /// the app asks for left eye / 0.8 first, whatever the patient has, and sets its filters
        /// to the eye and optotype of the points that come back.
        /// </summary>
        [Handles(10365)]
        private void OnPeopleAdjustEyeList(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32(), page = r.U32(), pageSize = r.U32(), eyeside = r.U32(), optotypesize = r.U32();
            var all = Store.AdjustPoints(peopleid);
            var first = all.OrderBy(a => (a.Eyeside, a.Optotypesize)).FirstOrDefault();
            if (first != null && !all.Any(a => a.Eyeside == eyeside && a.Optotypesize == optotypesize))
                (eyeside, optotypesize) = (first.Eyeside, first.Optotypesize);
            var points = all.Where(a => a.Eyeside == eyeside && a.Optotypesize == optotypesize);
            var shown = Store.Page(points, page, pageSize, out int total);
            ReplyList(request, 20365, shown.Count, WriteAdjustPoints(request, peopleid, shown), 20366, new Wire.Writer().U32(total));
        }

        private static Wire.Writer WriteAdjustPoints(Request request, uint peopleid, List<AdjustPoint> points)
        {
            var items = new Wire.Writer();
            foreach (var a in points)
                items.U32(request.UserId).U32(peopleid).U32(a.Createtime).U32(a.Period).U32(a.Eyeside).U32(a.Optotypesize);
            return items;
        }

        /// <summary>A page of fusion results (convergence, divergence), oldest first.</summary>
        [Handles(10171)]
        private void OnPeopleRongheList(Request request)
        {
            uint peopleid = request.Body.U32(), page = request.Body.U32(), pageSize = request.Body.U32();
            var shown = Store.Page(Store.FusionChecks(peopleid), page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var c in shown)
                items.U32(request.UserId).U32(peopleid).U32(c.Createtime).U32(c.Exam_rh_fucou).I32((int)c.Exam_rh_divide);
            ReplyList(request, 20171, shown.Count, items, 20172, new Wire.Writer().U32(total));
        }

        /// <summary>A page of stereo results, oldest first.</summary>
        [Handles(10181)]
        private void OnPeopleLitishiList(Request request)
        {
            uint peopleid = request.Body.U32(), page = request.Body.U32(), pageSize = request.Body.U32();
            var shown = Store.Page(Store.StereoChecks(peopleid), page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var c in shown)
                items.U32(request.UserId).U32(peopleid).U32(c.Createtime).U32(c.Exam_stere);
            ReplyList(request, 20181, shown.Count, items, 20182, new Wire.Writer().U32(total));
        }
    }
}
