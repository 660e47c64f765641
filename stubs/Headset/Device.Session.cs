// Stand-in for a headset: what it does with each tablet request.
// State numbers are the app's: BLUETOOTH_DEVICE_STATE (src/BLUETOOTH_DEVICE_STATE.cs) in 15006,
// RUNNING_STATE (src/RUNNING_STATE.cs) in 25006, GAME_TYPE_ENUM (src/GAME_TYPE_ENUM.cs) as game
// types, E_SIGN_DIR (src/E_SIGN_DIR.cs, 1 left, 2 right, 3 up, 4 down) as directions. JSON
// payloads carry the fields of the classes in src/SubGameSysRequestConfig.cs.
//
// Handshake: 15000 -> 25000, then 15008 (Version) -> 25008; with no update offered the headset
// is on its menu (15006 GAME_CHOISE). Training: 25001 -> 15001, 15002 (the game played is Game
// when the list names it, else the first listed); 25002 starts the game (15017 with the
// parameters, 15012 game type and id, 15006 GAME_PLAYING, 15003 live state each second and after
// each answer 25012, with it 15027 the wall state for the cube game); after SessionSeconds of
// play (pauses don't count) 15005 carries the results. Checks: 25014 runs the listed checks
// from CurCheckIndex, each 15017, 15025, 15003 live state, then 15013 with its result; after
// the last, 15014 with all.
// A check step ends as its view ends it: adjust checks after SessionSeconds, simultaneous vision
// after its two answers, blend when all its points are marked (25015), stereo on 25026, NRA/PRA
// on its second OVER_STEP, eye position after its "sure" answers (25025; 3 per line, lines as the
// parameters ask). App update: 25009 (15006 GAME_UPDATE), the file, 15026; each 25011 is checked
// against the CRC-32 of the bytes received: 15011 when equal, else 15009. It keeps its Version
// after an update, as nothing it receives names the new one (the tablet offers the update again
// if it reconnects; run it with --version to act as updated). A lost link ends what was running;
// the tablet resumes it on reconnect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Headset
{
    public partial class Device
    {
        /// <summary>
        /// Handle dispatches each tablet request by its protocol number, and SessionTick, given the
        /// seconds elapsed, moves on whatever is running. At most one of a training game
        /// (mTraining) or a check (mCheck) is held at a time: starting either one clears the other,
        /// and EndSession clears both. While mPaused is set, SessionTick returns at once, so the
        /// per-second live states and the timed ends wait, though answers are still handled.
        /// FinishTraining clears mTraining before it sends the results, and it adds the game's
        /// GameTotalSecond to a running total per PeopleId that this object keeps. A check runs its
        /// steps in list order: StartStep sends a step's opening messages, CheckTick or a tablet
        /// request ends the step, and EndStep sends the step's result, replaces any saved result of
        /// the same type and starts the next step; once past the last step, all saved results go
        /// out in 15014. Parameter fields are read by name, ignoring case, through U and S; for a
        /// missing field U gives 0 and S gives an empty string.
        /// </summary>
        private const ushort Playing = 2, Paused = 4, Choice = 5, Updating = 6, Checking = 7;
        private const ushort RunPause = 1, RunResume = 2, RunOver = 3, RunOverStep = 4;
        private const ushort CubeGame = 7;
        private const ushort AdjustCheck = 4, SimultaneousCheck = 5, BlendCheck = 6, StereoCheck = 7, NraPraCheck = 8, EyePosCheck = 9, AdjustCheckPre = 10;
        private static readonly int[] StereoLevels = { 800, 400, 200, 100, 60, 40, 20 };
        // The blend points as a step starts them: 999, and 1000 for the two break points.
        private static readonly float[] UnmarkedBlend = { 999, 1000, 999, 999, 1000, 999 };

        private readonly Random mRandom = new Random();
        private readonly Dictionary<uint, uint> mSumTime = new Dictionary<uint, uint>();
        private Training mTraining;
        private Check mCheck;
        private bool mPaused;
        private ushort mSoundValue = 7, mEffectSound = 1;
        private MemoryStream mFile;
        private string mFileCrc;

        /// <summary>A training game: the parameters of 25001 and what happened so far.</summary>
        private sealed class Training
        {
            public ushort Kind, GameId, Index, Dir = 3;
            public JsonObject Param;
            public string ParamJson;
            public bool Running, Positive = true;
            public double Elapsed, NextState, LastAnswer;
            public uint Correct, Total, PosCorrect, PosTotal, Dominanteye;
            public double AnswerTime;
        }

        /// <summary>A check (25014): its steps, the results so far and the running step.</summary>
        private sealed class Check
        {
            public uint PeopleId, CheckIndex;
            public readonly List<(ushort Type, string Json, JsonObject Param)> Steps = new List<(ushort, string, JsonObject)>();
            public readonly List<(ushort Type, string Json)> Saves = new List<(ushort, string)>();
            public int Cur;
            public Step Step;
        }

        private sealed class Step
        {
            public ushort Type, Dir = 3;
            public JsonObject Param;
            public double Elapsed, NextState, NextMove, MoveEnd = -1;
            // adjust: counts per eye (0 right, 1 left, 2 both) and lens (0 plus, 1 minus)
            public bool Positive = true;
            public double LastAnswer;
            public readonly uint[,] Correct = new uint[3, 2], Total = new uint[3, 2];
            public readonly double[,] Time = new double[3, 2];
            // simultaneous vision
            public int Phase;
            public ushort FirstAnswer;
            // blend: state 0-2 divergence blur/break/recovery, 3-5 convergence; marks in that order
            public int BlendState;
            public bool Sweeping;
            public float Angle, Jslmd;
            public uint Mode, ChoiseMode;
            public readonly float[] Marks = (float[])UnmarkedBlend.Clone();
            public float[] Move;
            // eye position
            public bool Moving;
            public uint Count, EndCount;
            public float PosX, PosY;
            public readonly List<float> Xs = new List<float>(), Ys = new List<float>();
            // NRA/PRA and stereo
            public ushort IsNra = 1, EyeSize;
            public uint Nra;
            public double PhaseStart;
            public int Level;
        }

        private void Handle(Message m)
        {
            switch (m.Protocol)
            {
                case 24998:
                case 25002 when mTraining == null:
                case 25005:
                case 25020:
                    break;
                case 25000:
                    Send(15008, ("Version", Version));
                    break;
                case 25001:
                    StartTraining((ushort)m["GameType"], (string)m["Json"], (string)m["GameInfoJson"]);
                    break;
                case 25002:
                    BeginGame();
                    break;
                case 25006:
                    RunningState((ushort)m["State"]);
                    break;
                case 25007:
                    Name = (string)m["Name"];
                    Send(15007, ("Name", Name));
                    break;
                case 25008:
                    if ((ushort)m["Update"] == 0)
                        ReportState(Choice);
                    break;
                case 25009:
                    mFile = new MemoryStream();
                    mFileCrc = null;
                    ReportState(Updating);
                    break;
                case 25011:
                    CheckCrc((string)m["Crc32"]);
                    break;
                case 25012:
                    Answer((ushort)m["Orientation"]);
                    break;
                case 25013:
                    Send(15019, ("State", (ushort)0));
                    break;
                case 25014:
                    StartCheck(m);
                    break;
                case 25015:
                    BlendStateChange((ushort)m["State"], (int)m["ModeIndex"], (float)m["JSLMD"]);
                    break;
                case 25016:
                    // The targets' places: apart (red left) while diverging, crossed while converging.
                    float x = (mCheck?.Step?.Angle ?? 0) / 1.155f * 12 * ((mCheck?.Step?.BlendState ?? 0) < 3 ? 1 : -1);
                    Send(15020, ("GameType", BlendCheck), ("Content", Json(("GameType", BlendCheck), ("RedX", -x), ("BlueX", x))));
                    break;
                case 25018:
                    bool valid = (ushort)m["SoundValue"] <= 10 && (ushort)m["EffectSound"] <= 1;
                    if (valid)
                    {
                        mSoundValue = (ushort)m["SoundValue"];
                        mEffectSound = (ushort)m["EffectSound"];
                    }
                    Send(15021, ("State", (ushort)(valid ? 0 : 1)));
                    break;
                case 25019:
                    Send(15022, ("soundValue", mSoundValue), ("effectSound", mEffectSound));
                    break;
                case 25021:
                    if (mTraining != null)
                        mTraining.Dominanteye = (uint)m["dominanteye"];
                    break;
                case 25022:
                    BlendMoveSelf(m);
                    break;
                case 25024:
                    if (StepOf(EyePosCheck) is Step eye)
                        eye.Moving = true;
                    break;
                case 25025:
                    EyePosSure();
                    break;
                case 25026:
                    if (StepOf(StereoCheck) != null)
                        EndStep();
                    break;
                case 25030:
                    mCheck = null;
                    ReportState(Choice);
                    break;
                default:
                    Emit($"-- {m.Protocol} not handled");
                    break;
            }
        }

        private void ReportState(ushort state)
        {
            State = state;
            Send(15006, ("State", state));
        }

        /// <summary>Ends what was running (on OVER, or when the link is lost); the headset goes back to its menu.</summary>
        private void EndSession()
        {
            mTraining = null;
            mCheck = null;
            mPaused = false;
        }

        private void SessionTick(double dt)
        {
            if (mPaused)
                return;
            Training t = mTraining;
            if (t != null && t.Running)
            {
                t.Elapsed += dt;
                if (t.Elapsed >= SessionSeconds)
                {
                    FinishTraining();
                }
                else if (t.Elapsed >= t.NextState)
                {
                    t.NextState += 1;
                    SendTrainingState();
                }
            }
            if (mCheck?.Step != null)
                CheckTick(mCheck.Step, dt);
        }

        private void RunningState(ushort run)
        {
            bool busy = (mTraining != null && mTraining.Running) || mCheck != null;
            switch (run)
            {
                case RunPause when busy:
                    mPaused = true;
                    ReportState(Paused);
                    break;
                case RunResume when busy:
                    mPaused = false;
                    ReportState(mCheck != null ? Checking : Playing);
                    break;
                case RunOver:
                    EndSession();
                    ReportState(Choice);
                    break;
                case RunOverStep when mTraining != null && mTraining.Running:
                    FinishTraining();
                    break;
                case RunOverStep when mCheck?.Step != null:
                    if (mCheck.Step.Type == NraPraCheck && mCheck.Step.IsNra == 1)
                    {
                        mCheck.Step.Nra = mCheck.Step.EyeSize;
                        mCheck.Step.IsNra = 0;
                        mCheck.Step.EyeSize = 0;
                        mCheck.Step.PhaseStart = mCheck.Step.Elapsed;
                        SendCheckState();
                    }
                    else
                    {
                        EndStep();
                    }
                    break;
                default:
                    ReportState((ushort)State);
                    break;
            }
        }

        private void Answer(ushort dir)
        {
            Training t = mTraining;
            if (t != null && t.Running)
            {
                t.Total++;
                if (t.Positive)
                    t.PosTotal++;
                if (dir == t.Dir)
                {
                    t.Correct++;
                    if (t.Positive)
                        t.PosCorrect++;
                }
                t.AnswerTime += t.Elapsed - t.LastAnswer;
                t.LastAnswer = t.Elapsed;
                t.Positive = !t.Positive;
                t.Dir = (ushort)mRandom.Next(1, 5);
                t.Index++;
                SendTrainingState();
                return;
            }
            Step s = mCheck?.Step;
            if (s == null)
                return;
            if (s.Type == AdjustCheck || s.Type == AdjustCheckPre)
            {
                int eye = CurrentEye(s), lens = s.Positive ? 0 : 1;
                s.Total[eye, lens]++;
                if (dir == s.Dir)
                    s.Correct[eye, lens]++;
                s.Time[eye, lens] += s.Elapsed - s.LastAnswer;
                s.LastAnswer = s.Elapsed;
                s.Positive = !s.Positive;
            }
            else if (s.Type == SimultaneousCheck)
            {
                if (s.Phase == 1)
                {
                    EndStep();
                    return;
                }
                s.FirstAnswer = dir;
                s.Phase = 1;
            }
            s.Dir = (ushort)mRandom.Next(1, 5);
            SendCheckState();
        }

        // ---- training ----

        private void StartTraining(ushort kind, string json, string gameInfoJson)
        {
            var games = JsonNode.Parse(gameInfoJson) as JsonArray;
            var param = (JsonObject)JsonNode.Parse(json);
            mCheck = null;
            mPaused = false;
            mTraining = new Training
            {
                Kind = kind,
                Param = param,
                ParamJson = json,
                GameId = PickGame(games),
                Dominanteye = U(param, "Dominanteye"),
            };
            Send(15001, ("State", (ushort)0));
            Send(15002);
        }

        /// <summary>The game of the list (25001) the patient picks: Game when listed, else the first.</summary>
        private ushort PickGame(JsonArray games)
        {
            var ids = (games ?? new JsonArray()).Select(g => (ushort)U(g.AsObject(), "GameId")).ToList();
            if (Game != null && ids.Contains(Game.Value))
                return Game.Value;
            return ids.Count > 0 ? ids[0] : (ushort)0;
        }

        private void BeginGame()
        {
            Training t = mTraining;
            if (t.Running)
                return;
            t.Running = true;
            Send(15017, ("GameType", t.Kind), ("Content", t.ParamJson));
            Send(15012, ("GameType", t.Kind), ("GameId", t.GameId));
            ReportState(Playing);
            SendTrainingState();
        }

        /// <summary>
        /// 15027 for the cube game (accommodation game 7), whose view builds its wall and drops
        /// the next block with its E from this state (src/MyData.cs): with each live state, a
        /// block over one gap of a ten-column wall.
        /// </summary>
        private void SendCubeState()
        {
            Training t = mTraining;
            if (t.Kind != 0 || t.GameId != CubeGame)
                return;
            int gap = t.Index % 10;
            var state = new JsonObject
            {
                ["misChangeCurEmptyCube"] = false, ["EyeIndex"] = U(t.Param, "EyeNMT"), ["mColCount"] = 10,
                ["CubeColorIndex"] = t.Index % 4, ["misCreatCube"] = true, ["misDownMove"] = false, ["mSpeed"] = 1f,
                ["mBornPostion"] = gap % 6, ["mEmptyPostion"] = new JsonArray(gap), ["mcurEsignPostion"] = gap,
                ["misDestroyCube"] = false, ["misDestorycol"] = false, ["mESigndirlist"] = new JsonArray((float)t.Dir),
                ["mDownCubeIndexlist"] = new JsonArray(Enumerable.Range(0, 10).Where(c => c != gap).Select(c => (JsonNode)c).ToArray()),
                ["mIsCreateNewRow"] = false,
            };
            Send(15027, ("OtherInfo", state.ToJsonString()));
        }

        /// <summary>15003: the live game state, in the shape the training view for the kind reads.</summary>
        private void SendTrainingState()
        {
            Training t = mTraining;
            JsonObject p = t.Param;
            var common = new List<(string, object)>
            {
                ("GameType", t.Kind), ("GameID", t.GameId), ("CurESignDir", t.Dir),
                ("CorrectNumber", t.Correct), ("CostTime", (uint)t.Elapsed),
            };
            switch (t.Kind)
            {
                case 0:
                    uint sizeType = U(p, "Picsizetype"), last = sizeType == 0 ? 10u : 3u;
                    common.AddRange(new (string, object)[]
                    {
                        ("EPosSizeIndex", Math.Min(U(p, "PSightingMarkSize"), last)), ("ENegSizeIndex", Math.Min(U(p, "NSightingMarkSize"), last)),
                        ("SightingMarkType", U(p, "SightingMarkType")), ("Picsizetype", sizeType), ("CurPositive", t.Positive),
                        // the fields of the adjust games' own states (mice, ring toss, shooting, shopping, bomb)
                        ("FoodName", "cookie"), ("B_AIndex", (int)t.Dir - 1), ("B_Aindex", (int)t.Dir - 1), ("mCurRank", 1),
                        ("B_AStr", ""), ("mAnswerCount", t.Total), ("FoodIdx", 0), ("BgImgIdx", 0), ("FoodPos", 0f),
                        ("FoodSpeed", 1f), ("GameState", 0), ("Result", t.Correct > 0),
                    });
                    break;
                case 1:
                    common.AddRange(new (string, object)[]
                    {
                        ("circleIndex", 0), ("imageRIndex", 0), ("imageBIndex", 0), ("oneX", -50f), ("twoX", 50f), ("yPos", 0f),
                        ("eyeChoose", U(p, "eyeChoose")), ("isFlickerBg", U(p, "isFlickerBg")), ("FlickerTime", U(p, "FlickerTime")),
                        ("PicSize", U(p, "PicSize")), ("Dominanteye", t.Dominanteye), ("IsOneActiveSelf", 1), ("IsTwoActiveSelf", 1),
                        ("LevelPos", S(p, "LevelPos")), ("VerticalPos", S(p, "VerticalPos")), ("IsFlash", U(p, "IsFlash")),
                        ("IsLeft", (uint)t.Elapsed % 2),
                    });
                    break;
                case 2:
                    common.AddRange(new (string, object)[]
                    {
                        ("BlueEIndex", 0), ("RedEIndex", 0), ("mBlackImageRnd", 0), ("mBlackImageRnd1", (int)t.Dir - 1),
                        ("fenkai", (int)U(p, "Divide")), ("fucou", U(p, "Fucou")), ("isNear", U(p, "isNear")), ("ESize", U(p, "ESize")),
                        ("ExamRH", U(p, "ExamRH")), ("rTemp", 0), ("dTemp", 1), ("lTemp", 2), ("uTemp", 3), ("difficult", 0),
                        ("sightingMarkType", U(p, "SightingMarkType")),
                    });
                    break;
                case 3:
                    common.AddRange(new (string, object)[]
                    {
                        ("index", U(p, "Stere")), ("elseIndex", 0), ("elseIndex1", 0), ("elseIndex2", 0), ("ranDir", (int)t.Dir - 1),
                        ("isNear", U(p, "isNear")), ("Sightingmarktype", U(p, "Sightingmarktype")),
                    });
                    break;
            }
            Send(15003, ("Index", t.Index), ("GameType", t.Kind), ("GameID", t.GameId), ("Orientation", Json(common.ToArray())));
            SendCubeState();
        }

        /// <summary>15005: the results, from the answers and the parameters the game ran with.</summary>
        private void FinishTraining()
        {
            Training t = mTraining;
            mTraining = null;
            JsonObject p = t.Param;
            uint pid = U(p, "PeopleId"), time = U(p, "GameTotalSecond");
            mSumTime[pid] = (mSumTime.TryGetValue(pid, out uint sum) ? sum : 0) + time;
            uint negTotal = t.Total - t.PosTotal, negCorrect = t.Correct - t.PosCorrect;
            Send(15005,
                ("PeopleId", pid), ("GameType", (uint)t.Kind), ("GameId", (uint)t.GameId), ("TrainTime", time),
                ("SumTime", mSumTime[pid]), ("Accuracy", Percent(t.Correct, t.Total)), ("CorrectCount", t.Correct),
                ("WrongCount", t.Total - t.Correct), ("TotalCount", t.Total),
                ("AveragePeriod", t.Total > 0 ? (uint)(t.AnswerTime * 1000 / t.Total) : 0u),
                ("PPicSize", U(p, "PSightingMarkSize")), ("LeftPosMirror", U(p, "LefteyePositive")),
                ("LeftNegMirror", U(p, "LefteyeNegative")), ("RightPosMirror", U(p, "RighteyePositive")),
                ("RightNegMirror", U(p, "RighteyeNegative")), ("ExamTongShiShi", 0u), ("ExamRHFucou", U(p, "Fucou")),
                ("ExamRHDivide", U(p, "Divide")), ("ExamStere", U(p, "Stere")),
                ("Score", t.Total > 0 ? t.Correct * 100 / t.Total : 0u), ("EyeNMT", U(p, "GameId")),
                ("TJResponsetime", U(p, "ResponseTime")), ("TJLockSightingMakeSize", U(p, "LockSightingMarkSize")),
                ("TJLockGlass", U(p, "LockGlass")), ("TSSStimulatebackground", U(p, "isFlickerBg")),
                ("TSSAlternateFlashingTime", U(p, "FlickerTime")), ("FusionType", U(p, "ExamRH")),
                ("SightingMarkType", U(p, "SightingMarkType")), ("speed", U(p, "Speed")),
                ("levelpos", S(p, "LevelPos")), ("verticalpos", S(p, "VerticalPos")), ("fusiondivide", U(p, "Divide")),
                ("fusionconverge", U(p, "Fucou")), ("stere", U(p, "Stere")), ("isflash", U(p, "IsFlash")),
                ("inhibitionarg", 0u), ("stepspan", U(p, "StepSpan")), ("POriPicSize", U(p, "PSightingMarkSize")),
                ("NOriPicSize", U(p, "NSightingMarkSize")), ("NPicSize", U(p, "NSightingMarkSize")),
                ("PosCorrectCount", t.PosCorrect), ("PosTotalCount", t.PosTotal), ("PosAccuracy", Percent(t.PosCorrect, t.PosTotal)),
                ("NegCorrectCount", negCorrect), ("NegTotalCount", negTotal), ("NegAccuracy", Percent(negCorrect, negTotal)),
                ("Relax", ""), ("Nervous", ""), ("Picsizetype", U(p, "Picsizetype")), ("Fusiontraintype", U(p, "Fusiontraintype")));
        }

        // ---- checks ----

        private void StartCheck(Message m)
        {
            mTraining = null;
            mPaused = false;
            var c = new Check { CheckIndex = (uint)m["CheckIndex"] };
            for (int k = 0; k < (ushort)m["CheckCount"]; k++)
            {
                string json = (string)m[$"Json[{k}]"];
                c.Steps.Add(((ushort)m[$"GameType[{k}]"], json, (JsonObject)JsonNode.Parse(json)));
            }
            for (int k = 0; k < (ushort)m["SaveCount"]; k++)
                c.Saves.Add(((ushort)m[$"SaveType[{k}]"], (string)m[$"SaveJson[{k}]"]));
            c.PeopleId = c.Steps.Count > 0 ? U(c.Steps[0].Param, "PeopleId") : 0;
            mCheck = c;
            ReportState(Checking);
            StartStep((int)m["CurCheckIndex"]);
        }

        private void StartStep(int index)
        {
            Check c = mCheck;
            if (index >= c.Steps.Count)
            {
                c.Step = null;
                var fields = new List<(string, object)> { ("PeopleID", c.PeopleId), ("CheckIndex", c.CheckIndex), ("N", (ushort)c.Saves.Count) };
                for (int k = 0; k < c.Saves.Count; k++)
                {
                    fields.Add(($"GameType[{k}]", c.Saves[k].Type));
                    fields.Add(($"Content[{k}]", c.Saves[k].Json));
                }
                Send(15014, fields.ToArray());
                return;
            }
            var (type, json, param) = c.Steps[index];
            var s = new Step { Type = type, Param = param, NextState = 1 };
            c.Cur = index;
            c.Step = s;
            Send(15017, ("GameType", type), ("Content", json));
            Send(15025, ("PeopleID", c.PeopleId), ("Index", (uint)index));
            if (type == BlendCheck)
            {
                s.ChoiseMode = U(param, "choiseMode");
                s.Mode = U(param, "mode");
                s.Jslmd = U(param, "speed") * 0.1f;
                s.BlendState = NextBlendState(s, 0);
                Send(15015, ("speed", (ushort)U(param, "speed")), ("mode", s.Mode), ("choiseMode", s.ChoiseMode), ("pictureType", 0u));
            }
            else if (type == EyePosCheck)
            {
                bool horizontal = U(param, "isHorizontal") == 1, vertical = U(param, "isVertical") == 1;
                s.Count = horizontal ? 0u : 6u;
                s.EndCount = vertical ? 12u : 6u;
            }
            if (type == BlendCheck && s.BlendState < 0)
                EndStep();
            else
                SendCheckState();
        }

        private void CheckTick(Step s, double dt)
        {
            s.Elapsed += dt;
            switch (s.Type)
            {
                case AdjustCheck:
                case AdjustCheckPre:
                    if (s.Elapsed >= SessionSeconds)
                    {
                        EndStep();
                        return;
                    }
                    break;
                case NraPraCheck:
                    s.EyeSize = (ushort)Math.Min(10, (int)((s.Elapsed - s.PhaseStart) / 2));
                    break;
                case StereoCheck:
                    s.Level = Math.Min(StereoLevels.Length - 1, (int)(s.Elapsed / 2));
                    break;
                case BlendCheck:
                    if (s.Sweeping)
                        s.Angle = Math.Clamp(s.Angle + (s.BlendState % 3 == 2 ? -1 : 1) * 1.155f * s.Jslmd * (float)dt, 0, 47);
                    if (s.MoveEnd >= 0 && s.Elapsed >= s.MoveEnd)
                    {
                        s.MoveEnd = -1;
                        SendMove(1, s.Move);
                    }
                    break;
                case EyePosCheck:
                    if (s.Moving && s.Elapsed >= s.NextMove)
                    {
                        s.NextMove = s.Elapsed + 0.5;
                        float swing = (float)Math.Round(40 * Math.Sin(s.Elapsed), 2);
                        s.PosX = s.Count < 6 ? swing : 0;
                        s.PosY = s.Count < 6 ? 0 : swing;
                        Send(15024, ("CheckCount", s.Count), ("PosX", s.PosX), ("PosY", s.PosY));
                    }
                    break;
            }
            if (s.Elapsed >= s.NextState)
            {
                s.NextState += 1;
                SendCheckState();
            }
        }

        /// <summary>15003 for the running check step, in the shape its check view reads.</summary>
        private void SendCheckState()
        {
            Step s = mCheck.Step;
            var fields = new List<(string, object)> { ("GameType", s.Type), ("GameID", 0), ("CurESignDir", s.Dir) };
            switch (s.Type)
            {
                case AdjustCheck:
                case AdjustCheckPre:
                    fields.Add(("CurESignSpriteIndex", 3));
                    fields.Add(("CurPositive", s.Positive));
                    break;
                case SimultaneousCheck:
                case EyePosCheck:
                    fields.Add(("Step", s.Type == EyePosCheck ? (int)s.Count : s.Phase));
                    break;
                case BlendCheck:
                    fields.Add(("speed", (ushort)U(s.Param, "speed")));
                    string[] names = { "fenkaiMOHU", "fenkaiFENLIE", "fenkaiHUIFU", "fucouMOHU", "fucouFENLIE", "fucouHUIFU" };
                    // Divergence points read negative, as the view's own angle and the check record
                    // show them (999 unmarked, 1000 out of range stay as they are).
                    for (int k = 0; k < 6; k++)
                        fields.Add((names[k], k < 3 && s.Marks[k] < 999 ? -s.Marks[k] : s.Marks[k]));
                    fields.Add(("curstate", s.BlendState));
                    break;
                case StereoCheck:
                    fields.Add(("Offset", StereoLevels[s.Level] / 10f));
                    break;
                case NraPraCheck:
                    fields.Add(("isNra", s.IsNra));
                    fields.Add(("eyeSize", s.EyeSize));
                    break;
            }
            Send(15003, ("Index", (ushort)mCheck.Cur), ("GameType", s.Type), ("GameID", (ushort)0), ("Orientation", Json(fields.ToArray())));
        }

        /// <summary>15013 with the step's result (the save data its check type stores), then the next step.</summary>
        private void EndStep()
        {
            Check c = mCheck;
            Step s = c.Step;
            JsonObject p = s.Param;
            var result = new List<(string, object)> { ("GameType", s.Type) };
            switch (s.Type)
            {
                case AdjustCheck:
                    string[] eyes = { "Right", "Left", "Both" };
                    double segmentMinutes = SessionSeconds / 3 / 60;
                    // Cycles per minute: a cycle is a plus and a minus lens both read right.
                    for (int eye = 0; eye < 3; eye++)
                        result.Add(($"{eyes[eye]}AdjustCPM", (uint)Math.Round(Math.Min(s.Correct[eye, 0], s.Correct[eye, 1]) / segmentMinutes)));
                    for (int eye = 0; eye < 3; eye++)
                    {
                        string name = eye == 2 ? "Eyes" : eyes[eye];
                        result.Add(($"{name}PosCorrect", s.Total[eye, 0] > 0 ? s.Correct[eye, 0] * 100 / s.Total[eye, 0] : 0u));
                        result.Add(($"{name}NegCorrect", s.Total[eye, 1] > 0 ? s.Correct[eye, 1] * 100 / s.Total[eye, 1] : 0u));
                    }
                    for (int eye = 0; eye < 3; eye++)
                        for (int lens = 0; lens < 2; lens++)
                            result.Add(($"{eyes[eye]}{(lens == 0 ? "Pos" : "Neg")}AveResTime",
                                (s.Total[eye, lens] > 0 ? s.Time[eye, lens] / s.Total[eye, lens] : 0).ToString("F2", CultureInfo.InvariantCulture)));
                    result.Add(("RightSort", U(p, "rightSort")));
                    result.Add(("LeftSort", U(p, "leftSort")));
                    result.Add(("EyeSort", U(p, "eyeSort")));
                    result.Add(("Adjusttime", U(p, "GameTotalSecond")));
                    break;
                case SimultaneousCheck:
                    // The points seen, as the first answer gave them (SimultaneousCheckView: up 2,
                    // down 3, left 4, right 5), stored as the index the check record reads
                    // (0 "2点" ... 3 "5点").
                    result.Add(("exam_tongshishi", s.FirstAnswer switch { 3 => 0u, 4 => 1u, 1 => 2u, _ => 3u }));
                    break;
                case BlendCheck:
                    string[] keys = { "exam_rh_divide_MH", "exam_rh_divide_FL", "exam_rh_divide_HF", "exam_rh_fucou_MH", "exam_rh_fucou_FL", "exam_rh_fucou_HF" };
                    for (int k = 0; k < 6; k++)
                        result.Add((keys[k], (uint)Math.Round(s.Marks[k])));
                    result.Add(("rhpictype", U(p, "rhpicsize")));
                    break;
                case StereoCheck:
                    // The last disparity still seen before "can't see" (endBtn).
                    result.Add(("Stere", (uint)StereoLevels[Math.Max(0, s.Level - 1)]));
                    break;
                case NraPraCheck:
                    result.Add(("NRA", s.Nra));
                    result.Add(("PRA", (uint)s.EyeSize));
                    result.Add(("ExamNraPic", s.Nra));
                    result.Add(("ExamPraPic", (uint)s.EyeSize));
                    result.Add(("NraPraPicsize", U(p, "nearVisionValue")));
                    break;
                case EyePosCheck:
                    bool horizontal = U(p, "isHorizontal") == 1, vertical = U(p, "isVertical") == 1;
                    result.Add(("levelpos", horizontal ? Average(s.Xs) : "999"));
                    result.Add(("verticalpos", vertical ? Average(s.Ys) : "999"));
                    result.Add(("is_horizontal", horizontal ? 1u : 0u));
                    result.Add(("is_vertical", vertical ? 1u : 0u));
                    break;
            }
            string json = Json(result.ToArray());
            Send(15013, ("PeopleID", c.PeopleId), ("GameType", s.Type), ("GameId", (ushort)0), ("Content", json));
            c.Saves.RemoveAll(save => save.Type == s.Type);
            c.Saves.Add((s.Type, json));
            StartStep(c.Cur + 1);
        }

        private Step StepOf(ushort type)
        {
            Step s = mCheck?.Step;
            return s != null && s.Type == type ? s : null;
        }

        /// <summary>Adjust checks test the eyes in the order their sort values give, a third of the time each.</summary>
        private int CurrentEye(Step s)
        {
            int[] order = new[] { 0, 1, 2 }.OrderBy(eye => U(s.Param, eye == 0 ? "rightSort" : eye == 1 ? "leftSort" : "eyeSort")).ToArray();
            return order[Math.Min(2, (int)(s.Elapsed / (SessionSeconds / 3)))];
        }

        /// <summary>The first blend state from 'from' on whose point is asked for (choiseMode bits 1 blur, 2 break, 3 recovery); -1 if none.</summary>
        private static int NextBlendState(Step s, int from)
        {
            for (int state = from; state < 6; state++)
            {
                if (((s.ChoiseMode >> (1 + state % 3)) & 1) == 1)
                    return state;
            }
            return -1;
        }

        /// <summary>25015: 0 start / 3 reset, 1 begin sweeping, 2 mark the point of the current state.</summary>
        private void BlendStateChange(ushort state, int mode, float jslmd)
        {
            Step s = StepOf(BlendCheck);
            if (s == null)
                return;
            s.Mode = (uint)mode;
            s.Jslmd = jslmd;
            bool done = false;
            switch (state)
            {
                case 0:
                case 3:
                    s.BlendState = NextBlendState(s, 0);
                    s.Sweeping = false;
                    s.Angle = 0;
                    UnmarkedBlend.CopyTo(s.Marks, 0);
                    break;
                case 1:
                    s.Sweeping = mode == 0;
                    break;
                case 2:
                    s.Marks[s.BlendState] = s.Angle;
                    int next = NextBlendState(s, s.BlendState + 1);
                    done = next < 0;
                    if (done || (s.BlendState < 3 && next >= 3))
                    {
                        s.Sweeping = false;
                        s.Angle = 0;
                    }
                    s.BlendState = done ? 6 : next;
                    break;
            }
            Send(15016, ("State", state), ("CurState", (uint)s.BlendState), ("ModeIndex", mode), ("JSLMD", jslmd));
            SendCheckState();
            if (done)
                EndStep();
        }

        /// <summary>25022 (manual blend step): 15023 State 0 at once, State 1 when the move time is over.</summary>
        private void BlendMoveSelf(Message m)
        {
            Step s = StepOf(BlendCheck);
            if (s == null)
                return;
            s.Move = new[] { (float)m["MoveTime"], (float)m["RedBeginX"], (float)m["RedEndX"], (float)m["BlueBeginX"], (float)m["BlueEndX"] };
            s.Angle = Math.Min(47, Math.Abs(s.Move[2]) / 12 * 1.155f);
            s.MoveEnd = s.Elapsed + s.Move[0];
            SendMove(0, s.Move);
        }

        /// <summary>15023: the manual move (time, red and blue begin and end) started (State 0) or done (State 1).</summary>
        private void SendMove(uint state, float[] move)
        {
            Send(15023, ("State", state), ("MoveTime", move[0]), ("RedBeginX", move[1]), ("RedEndX", move[2]),
                ("BlueBeginX", move[3]), ("BlueEndX", move[4]));
        }

        private void EyePosSure()
        {
            Step s = StepOf(EyePosCheck);
            if (s == null)
                return;
            (s.Count < 6 ? s.Xs : s.Ys).Add(s.Count < 6 ? s.PosX : s.PosY);
            s.Count++;
            if (s.Count >= s.EndCount)
                EndStep();
        }

        // ---- app update ----

        private void OnFileChunk(byte[] bytes)
        {
            mFile ??= new MemoryStream();
            mFile.Write(bytes, 0, bytes.Length);
        }

        private void OnFileEnd()
        {
            byte[] data = mFile?.ToArray() ?? Array.Empty<byte>();
            if (CorruptNextFile && data.Length > 0)
            {
                CorruptNextFile = false;
                data[0] ^= 0xFF;
                Emit("-- damaged the received file on purpose");
            }
            mFileCrc = Wire.Crc.Of(data);
            mFile = null;
            Emit($"-- file received: {data.Length} bytes, CRC-32 {mFileCrc}");
            Send(15026);
        }

        private void CheckCrc(string crc)
        {
            if (mFileCrc == null)
            {
                Emit("-- no file received yet: 25011 ignored");
                return;
            }
            string own = mFileCrc;
            mFileCrc = null;
            if (crc == own)
            {
                Send(15011);
                ReportState(Choice);
            }
            else
            {
                Send(15009, ("Crc32", own));
            }
        }


        // ---- helpers ----

        /// <summary>A number field of a parameter object, by name ignoring case; 0 when absent.</summary>
        private static uint U(JsonObject o, string key)
        {
            JsonNode node = Find(o, key);
            if (node is JsonValue v)
            {
                if (v.TryGetValue(out uint u))
                    return u;
                if (v.TryGetValue(out string text) && uint.TryParse(text, out u))
                    return u;
            }
            return 0;
        }

        private static string S(JsonObject o, string key)
        {
            JsonNode node = Find(o, key);
            return node is JsonValue v ? (v.TryGetValue(out string text) ? text : v.ToJsonString()) : "";
        }

        private static JsonNode Find(JsonObject o, string key)
        {
            return o?.FirstOrDefault(pair => string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase)).Value;
        }

        private static string Json(params (string name, object value)[] fields)
        {
            var o = new JsonObject();
            foreach (var (name, value) in fields)
            {
                o[name] = value switch
                {
                    bool b => JsonValue.Create(b),
                    ushort h => JsonValue.Create(h),
                    uint u => JsonValue.Create(u),
                    int i => JsonValue.Create(i),
                    float f => JsonValue.Create(f),
                    _ => JsonValue.Create((string)value),
                };
            }
            return o.ToJsonString();
        }

        private static string Percent(uint part, uint whole)
        {
            return whole > 0 ? (part * 100 / whole).ToString(CultureInfo.InvariantCulture) : "0";
        }

        private static string Average(List<float> values)
        {
            return (values.Count > 0 ? values.Average() : 0).ToString("F2", CultureInfo.InvariantCulture);
        }
    }
}
