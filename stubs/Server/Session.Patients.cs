// Part of the backend server stand-in: the patient tab's requests (list 10091, add 10101, edit
// 10111, details 10121, plan 10141 and the running session's items 10145, add sessions 10211,
// import by phone and SMS code 10301/10311, delete 10321, manual exam entry 10401). Patients come
// from Store.Patients.cs; lists go as one _suc frame holding the page's items, then the _over
// frame.
namespace Server
{
    public partial class Session
    {
        [Handles(10091)]
        private void OnPeopleList(Request request)
        {
            string filter = request.Body.Str();
            uint page = request.Body.U32();
            uint pageSize = request.Body.U32();
            var patients = Store.ListPatients(request.UserId, filter, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var p in patients)
            {
                items.U32(request.UserId).U32(p.Peopleid).Str(p.Telphone).Str(p.Realname)
                    .U32(p.Trainnum).U32(p.Comtimees).U32(p.Trainstatus).U32(p.Checkdays).U32(p.Checkstatus)
                    .U32(p.Intervalbreaktime).U32(p.Lasttraintime);
            }
            ReplyList(request, 20091, patients.Count, items, 20092, new Wire.Writer().U32(total));
        }

        /// <summary>An id not on file is answered with an empty patient of that id.</summary>
        [Handles(10121)]
        private void OnPeopleInfo(Request request)
        {
            uint peopleid = request.Body.U32();
            var p = Store.GetPatient(peopleid) ?? new Patient { Peopleid = peopleid };
            var body = new Wire.Writer().U32(request.UserId).U32(p.Peopleid).Str(p.Telphone).U32(p.Trainnum).U32(p.Comtimees)
                .Str(p.Realname).Str(p.Sex).U32(p.Birthday);
            WriteEye10(body, p)
                .U32(p.Jawdis).U32(p.Pupillarydis).U32(p.Trainstatus).U32(p.Checkdays).U32(p.Checkstatus)
                .U32(p.Exam_tongshishi).U32(p.Exam_rh_fucou).U32(p.Exam_rh_divide).U32(p.Exam_stere)
                .U32(p.Exam_leftSightParam).U32(p.Exam_rightSightParam).U32(p.Exam_eyeSightParam).U32(p.Dominanteye)
                .Str(p.Levelpos).Str(p.Verticalpos)
                .U32(p.Rightsort).U32(p.Leftsort).U32(p.Eyesort).U32(p.Adjusttime).U32(p.Is_horizontal).U32(p.Is_vertical)
                .U32(p.Nra_pra_picsize).U32(p.Intervalbreaktime);
            Reply(request, 20121, body);
        }

        /// <summary>A page of the patient's plan (the app always asks for page 1 of 10).</summary>
        [Handles(10141)]
        private void OnPeopleTrainInfo(Request request)
        {
            uint peopleid = request.Body.U32();
            uint page = request.Body.U32();
            uint pageSize = request.Body.U32();
            var plan = Store.GetPlan(peopleid, page, pageSize, out int total);
            var items = new Wire.Writer();
            foreach (var item in plan)
                WritePlanItem(items, peopleid, item);
            ReplyList(request, 20141, plan.Count, items, 20142, new Wire.Writer().U32(total).U32(peopleid));
        }

        /// <summary>The running session's items (a patient whose training was under way when the app connected).</summary>
        [Handles(10145)]
        private void OnPeopleTrainOldInfo(Request request)
        {
            uint peopleid = request.Body.U32();
            var items = new Wire.Writer();
            var training = Store.GetTrainingPlan(peopleid);
            foreach (var item in training)
                WritePlanItem(items, peopleid, item);
            ReplyList(request, 20145, training.Length, items, 20146, new Wire.Writer().U32(training.Length).U32(peopleid));
        }

        /// <summary>20102 (szDescribe 1) when the phone is on file, whichever account lists it.</summary>
        [Handles(10101)]
        private void OnNewPeople(Request request)
        {
            var p = new Patient { Telphone = request.Body.Str(), Realname = request.Body.Str(), Sex = request.Body.Str(), Birthday = request.Body.U32() };
            ReadEye10(request.Body, p);
            p.Jawdis = request.Body.U32();
            p.Pupillarydis = request.Body.U32();
            p.Intervalbreaktime = request.Body.U32();
            bool added = Store.AddPatient(request.UserId, p);
            Log($"new patient {p.Telphone} {p.Realname}: {(added ? $"id {p.Peopleid}" : "phone on file")}");
            if (added)
                Reply(request, 20101);
            else
                Reply(request, 20102, new Wire.Writer().U32(1));
        }

        /// <summary>20112 with ErrorCode 1 when the phone is another patient's.</summary>
        [Handles(10111)]
        private void OnPeopleUpdate(Request request)
        {
            var p = new Patient { Peopleid = request.Body.U32(), Telphone = request.Body.Str(), Realname = request.Body.Str(), Sex = request.Body.Str(), Birthday = request.Body.U32() };
            ReadEye10(request.Body, p);
            p.Jawdis = request.Body.U32();
            p.Pupillarydis = request.Body.U32();
            p.Intervalbreaktime = request.Body.U32();
            p.Checkstatus = request.Body.U32();
            p.Trainstatus = request.Body.U32();
            var result = Store.UpdatePatient(p);
            Log($"update patient {p.Peopleid}: {result}");
            if (result == UpdateResult.Ok)
                Reply(request, 20111);
            else
                Reply(request, 20112, new Wire.Writer().U32(result == UpdateResult.PhoneTaken ? 1 : 2));
        }

        /// <summary>The reply carries the sessions now allowed (0 for a patient not on file).</summary>
        [Handles(10211)]
        private void OnPeopleRecharge(Request request)
        {
            uint peopleid = request.Body.U32();
            uint paynum = request.Body.U32();
            uint? trainnum = Store.Recharge(peopleid, paynum);
            Log($"patient {peopleid} +{paynum} sessions: {trainnum?.ToString() ?? "no such patient"}");
            Reply(request, 20211, new Wire.Writer().U32(peopleid).U32(trainnum ?? 0));
        }

        /// <summary>
        /// A patient on file with this phone: an SMS code goes to the phone (printed on the console)
        /// and 20301 names the patient and the code's id; the app checks nothing itself, so the
        /// code field stays empty. No such phone: 20302.
        /// </summary>
        [Handles(10301)]
        private void OnPeopleSome(Request request)
        {
            string telphone = request.Body.Str();
            string name = request.Body.Str();
            var p = Store.FindPatientByPhone(telphone);
            Log($"look up patient {telphone} {name}: {(p == null ? "none" : $"id {p.Peopleid}")}");
            if (p == null)
            {
                Reply(request, 20302);
                return;
            }
            uint codeId = Store.AddBindCode(p.Peopleid, SendSms(telphone));
            Reply(request, 20301, new Wire.Writer().U32(p.Peopleid).Str(p.Telphone).Str("").U32(codeId).Str(p.Realname));
        }

        [Handles(10311)]
        private void OnPeopleSomeBind(Request request)
        {
            uint peopleid = request.Body.U32();
            string code = request.Body.Str();
            uint codeId = request.Body.U32();
            bool bound = Store.BindPatient(request.UserId, peopleid, code, codeId);
            Log($"bind patient {peopleid} with code {code}: {(bound ? "bound" : "wrong code")}");
            Reply(request, bound ? 20311 : 20312);
        }

        [Handles(10321)]
        private void OnPeopleDel(Request request)
        {
            uint peopleid = request.Body.U32();
            Log($"delete patient {peopleid}: {(Store.DeletePatient(request.UserId, peopleid) ? "deleted" : "not on this account")}");
            Reply(request, 20321);
        }

        [Handles(10401)]
        private void OnManualEntry(Request request)
        {
            var r = request.Body;
            uint peopleid = r.U32();
            var e = new ManualEntry
            {
                Hirschbeng = r.U32(), Covertest = r.U32(), Dlp = r.U32(), Nlp = r.U32(), Aca = r.U32(), Bcc = r.U32(), Nrapra = r.U32(),
                Amp = r.U32(), Senadjustment = r.U32(), Npc = r.U32(), Rifr = r.U32(), Crfr = r.U32(), Worth4 = r.U32(),
            };
            e.Hirschbengarg = r.Str();
            e.Covertestarg = r.Str();
            e.Dlparg = r.Str();
            e.Nlparg = r.Str();
            e.Acaarg = r.Str();
            e.Bccarg = r.Str();
            e.Nrapraarg = r.Str();
            e.Amparg = r.Str();
            e.Senadjustmentarg = r.Str();
            e.Npcarg = r.Str();
            e.Rifrarg = r.Str();
            e.Crfrarg = r.Str();
            e.Worth4arg = r.Str();
            bool added = Store.AddManualEntry(peopleid, e);
            Log($"manual entry for patient {peopleid}: {(added ? $"id {e.Id}" : "no such patient")}");
            Reply(request, 20401);
        }

        private static void ReadEye10(Wire.Reader r, Patient p)
        {
            p.Lrighteye = r.Str();
            p.Llefteye = r.Str();
            p.Jrighteye = r.Str();
            p.Jlefteye = r.Str();
            p.Ldc = r.Str();
            p.Lds = r.Str();
            p.Lquguang = r.Str();
            p.Rquguang = r.Str();
            p.Rdc = r.Str();
            p.Rds = r.Str();
        }

        /// <summary>EYE10: the ten eye strings in wire order.</summary>
        protected static Wire.Writer WriteEye10(Wire.Writer w, Patient p)
        {
            return w.Str(p.Lrighteye).Str(p.Llefteye).Str(p.Jrighteye).Str(p.Jlefteye).Str(p.Ldc).Str(p.Lds)
                .Str(p.Lquguang).Str(p.Rquguang).Str(p.Rdc).Str(p.Rds);
        }

        /// <summary>PLAN29: one plan item as 20141, 20145 and 20131 carry it.</summary>
        protected static Wire.Writer WritePlanItem(Wire.Writer w, uint peopleid, PlanItem i)
        {
            return w.U32(peopleid).U32(i.Sort).U32(i.Traintype).U32(i.Sumtime).U32(i.EyeNMT).U32(i.Ppicsize)
                .U32(i.Sightingmarktype).U32(i.Lefteyepositive).U32(i.Lefteyenegative).U32(i.Righteyepositive)
                .U32(i.Righteyenegative).U32(i.Tj_responsetime).U32(i.Tj_locksightingmarksize).U32(i.Tj_lockglass)
                .U32(i.Stimulatebackground).U32(i.Tss_alternateflashingtime).U32(i.Fusiontype).U32(i.Speed)
                .Str(i.Levelpos).Str(i.Verticalpos).U32(i.Fusiondivide).U32(i.Fusionconverge).U32(i.Stere)
                .U32(i.IsFlash).U32(i.Iinhibitionarg).U32(i.Stepspan).U32(i.Npicsize).U32(i.Picsizetype)
                .U32(i.Fusiontraintype);
        }
    }
}
