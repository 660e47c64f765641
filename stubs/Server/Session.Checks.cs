// Part of the backend server stand-in: the check requests. Start a check 10331 (20331 with the
// plan, or 20332 with the reason), the running check's plan for a headset that reconnects 10335
// (20335), a finished check 10342 (filed; 20341 goes back with the headset's MAC so the tablet can
// tell that headset, repeatSend 1 when that check was filed already), end a check early 10345
// (20345). Data from Store.Checks.cs.
namespace Server
{
    public partial class Session
    {
        [Handles(10331)]
        private void OnPeopleExam(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32();
            var plan = new CheckPlan
            {
                Adjust_check = r.U32(), Simultaneousvision_check = r.U32(), Fusion_check = r.U32(), Stereopsis_check = r.U32(),
                Nra_pra_check = r.U32(), Exam_leftSightParam = r.U32(), Exam_rightSightParam = r.U32(), Exam_eyeSightParam = r.U32(),
                Eyepos_check = r.U32(), Rightsort = r.U32(), Leftsort = r.U32(), Eyesort = r.U32(), Adjusttime = r.U32(),
                Is_horizontal = r.U32(), Is_vertical = r.U32(), Nra_pra_picsize = r.U32(), Sort = r.Str(),
            };
            var result = Store.StartCheck(peopleid, plan, out var p);
            Log($"start check patient {peopleid} ({plan.Sort}): {result}" + (result == CheckResult.Ok ? $", check {p.CheckPlan.CheckIndex}" : ""));
            switch (result)
            {
                case CheckResult.Ok:
                    Reply(request, 20331, WriteCheckPlan(request, p));
                    break;
                case CheckResult.Training:
                    Reply(request, 20332, new Wire.Writer().Str("当前用户正在训练，请训练结束后再检查"));
                    break;
                default:
                    Reply(request, 20332, new Wire.Writer().Str("用户不存在"));
                    break;
            }
        }

        /// <summary>The running check's plan; a patient not checking gets its state with an empty plan.</summary>
        [Handles(10335)]
        private void OnPeopleChecking(Request request)
        {
            uint peopleid = request.Body.U32();
            var p = Store.GetPatient(peopleid) ?? new Patient { Peopleid = peopleid };
            Log($"check of patient {peopleid}: {(p.CheckPlan != null ? $"check {p.CheckPlan.CheckIndex} ({p.CheckPlan.Sort})" : "none running")}");
            Reply(request, 20335, WriteCheckPlan(request, p));
        }

        /// <summary>userid and CHKPLAN, in the order Model_cmd_peoplecheck_suc reads them (an empty plan when not checking).</summary>
        private static Wire.Writer WriteCheckPlan(Request request, Patient p)
        {
            var c = (p.Checkstatus == 1 ? p.CheckPlan : null) ?? new CheckPlan();
            return new Wire.Writer().U32(request.UserId).U32(p.Peopleid)
                .U32(c.Tjpicsize).U32(c.Leftposmirror).U32(c.Leftnegmirror).U32(c.Rightposmirror).U32(c.Rightnegmirror)
                .U32(c.Tjchecktime).U32(c.Rhpicsize).U32(c.Speed).U32(p.Checkstatus)
                .U32(c.Adjust_check).U32(c.Simultaneousvision_check).U32(c.Fusion_check).U32(c.Stereopsis_check).U32(c.Nra_pra_check)
                .U32(p.Checkdays)
                .U32(c.Exam_leftSightParam).U32(c.Exam_rightSightParam).U32(c.Exam_eyeSightParam).U32(c.Eyepos_check)
                .U32(c.Rightsort).U32(c.Leftsort).U32(c.Eyesort).U32(c.Adjusttime).U32(c.Is_horizontal).U32(c.Is_vertical)
                .U32(c.Nra_pra_picsize).Str(c.Sort).U32(c.CheckIndex);
        }

        [Handles(10342)]
        private void OnPeopleCheckUp(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32();
            var c = new CheckRecord
            {
                Adjust_check = r.U32(), Simultaneousvision_check = r.U32(), Fusion_check = r.U32(), Stereopsis_check = r.U32(),
                Nra_pra_check = r.U32(), Exam_leftperiod = r.U32(), Exam_rightperiod = r.U32(), Exam_eyesperiod = r.U32(),
                Exam_leftposcorrectnum = r.U32(), Exam_leftnegcorrectnum = r.U32(), Exam_rightposcorrectnum = r.U32(),
                Exam_rightnegcorrectnum = r.U32(), Exam_eyesposcorrectnum = r.U32(), Exam_eyesnegcorrectnum = r.U32(),
                Exam_tongshishi = r.U32(), Exam_rh_fucou = r.U32(), Exam_rh_divide = r.U32(), Exam_stere = r.U32(),
                Exam_nra = r.U32(), Exam_pra = r.U32(),
                LeftPosAveResTime = r.Str(), LeftNegAveResTime = r.Str(), RightPosAveResTime = r.Str(),
                RightNegAveResTime = r.Str(), BothPosAveResTime = r.Str(), BothNegAveResTime = r.Str(),
                Eyepos_check = r.U32(), Levelpos = r.Str(), Verticalpos = r.Str(),
                Rightsort = r.U32(), Leftsort = r.U32(), Eyesort = r.U32(), Exam_nrapic = r.U32(), Exam_prapic = r.U32(),
                Rhpictype = r.U32(), Adjusttime = r.U32(), Is_horizontal = r.U32(), Is_vertical = r.U32(), Nra_pra_picsize = r.U32(),
                Exam_rh_fuzzyfucou = r.U32(), Exam_rh_fuzzydivide = r.U32(), Exam_rh_restorefucou = r.U32(), Exam_rh_restoredivide = r.U32(),
                CheckIndex = r.U32(), CheckMac = r.Str(),
            };
            bool? filed = Store.FinishCheck(peopleid, c, out var p);
            Log($"check {c.CheckIndex} of patient {peopleid} on {c.CheckMac}: " +
                (filed == null ? "no such patient" : filed == true ? $"filed as record {c.Id}" : "filed already"));
            Reply(request, 20341, new Wire.Writer().U32(peopleid).U32(p?.Checkstatus ?? 0).U32(p?.Checkdays ?? 0)
                .U32(filed == false ? 1u : 0u).U32(c.CheckIndex).Str(c.CheckMac));
        }

        /// <summary>CheckState 0: the check is over.</summary>
        [Handles(10345)]
        private void OnPeopleCheckEnd(Request request)
        {
            uint peopleid = request.Body.U32();
            bool ended = Store.EndCheck(peopleid, out var p);
            Log($"end check patient {peopleid}: {(ended ? "ended" : "no such patient")}");
            Reply(request, 20345, new Wire.Writer().U32(request.UserId).U32(peopleid).U32(0).U32(p?.Checkdays ?? 0));
        }
    }
}
