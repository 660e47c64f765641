/*
 * Maps each numeric response protocol id to a response type in the ProtoManager singleton.
 * SocketHelper.Init calls ProtoManager.Init and then this method; received byte arrays only reach
 * ProtoManager.TryDeserialize from SocketHelper.Update after that. Every id in the list is
 * distinct, so a new response needs an unused number. The method keeps no state of its own and
 * only forwards fixed id and type pairs.
 */
using UnityEngine;
using MyopiaControl.Scripts;

namespace MyopiaControl.Scripts
{
	public static class RegisterResp
	{
		public static void RegisterAll()
		{
			// 19998, 19999 and the 150xx block register the response types whose names carry the
			// bt prefix; the server responses follow from 20001 upward.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_heart>(19998);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_serial_error>(19999);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_connected_confirmed>(15000);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_after_setparams_serial>(15001);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_begin_training_confirmed>(15002);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_e_orientation>(15003);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_e_identify_results>(15004);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_training_results>(15005);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_running_state>(15006);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_change_devicename>(15007);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_is_need_update>(15008);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_update_apk_errorcrc32>(15009);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_confirm_update_apk>(15011);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_change_gametype>(15012);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_check_result>(15013);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_check_last_result>(15014);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_blend_init_param>(15015);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_blend_confirm>(15016);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_cur_param>(15017);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_loading_state>(15018);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_change_jp_complete>(15019);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_response_training_param>(15020);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_change_sound_complete>(15021);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_get_sound_complete>(15022);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_blend_move_self_process>(15023);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_eye_pos>(15024);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_step_to_check>(15025);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_b_receive_over>(15026);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_b_other_info>(15027);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_sys_b_log>(15028);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_resp_bt_motor_error>(15029);
			// Id 0 is registered like any other. Resp.DispatcherEvent, however, returns early for
			// a response whose GetProtocol is 0 or less.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_heart>(0);
			// These login response types share their names with the NetProtocols members that
			// SocketHelper.Init subscribes to for success, failure and squeeze.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_logoned_squeeze>(20001);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_login_scuess>(20002);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_msg_sent>(20003);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_userdata_finish>(20004);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_login_fialed>(20005);
			// Many server ids come in pairs within the same tens, with 1 for the _suc type and 2
			// for the _err type, as in 20011/20012 and 20101/20102.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_register_suc>(20011);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_register_err>(20012);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_telphonecode_suc>(20021);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_newtelphonecode_suc>(20022);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_changepwd_suc>(20031);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_userinfo_suc>(20041);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_updateusername_suc>(20051);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_updateuserpwd_suc>(20061);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_updateuserpwd_err>(20062);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_updateuserface_suc>(20071);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_updateusertel_suc>(20081);
			// The two-type overload registers a _suc type and an _over type at once. In every such
			// call in this method the second id is the first plus one, as in 20091 and 20092.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplelist_suc, RESP_cmd_peoplelist_over>(20091, 20092);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_newpeople_suc>(20101);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_newpeople_err>(20102);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleupdate_suc>(20111);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleupdate_err>(20112);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleinfo_suc>(20121);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletrainchange_suc>(20131);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletraindel_suc>(20135);
			// Each _over type in this method is registered through this paired form, 14 pairs in
			// all.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletraininfo_suc, RESP_cmd_peopletraininfo_over>(20141, 20142);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletrainoldinfo_suc, RESP_cmd_peopletrainoldinfo_over>(20145, 20146);
			// The 20361 to 20366 ids form three consecutive pairs for the adjust, eye and
			// adjusted-eye lists.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleadjustlist_suc, RESP_cmd_peopleadjustlist_over>(20361, 20362);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleeyelist_suc, RESP_cmd_peopleeyelist_over>(20363, 20364);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleadjusteyelist_suc, RESP_cmd_peopleadjusteyelist_over>(20365, 20366);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleronghelist_suc, RESP_cmd_peopleronghelist_over>(20171, 20172);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplelitishilist_suc, RESP_cmd_peoplelitishilist_over>(20181, 20182);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletrainlist_suc, RESP_cmd_peopletrainlist_over>(20191, 20192);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplechecklist_suc, RESP_cmd_peoplechecklist_over>(20351, 20352);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplerechargelist_suc, RESP_cmd_peoplerechargelist_over>(20201, 20202);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplerecharge_suc>(20211);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplestarttrain_suc>(20231);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplestarttrain_err>(20242);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopleendtrain_suc>(20241);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplepausetrain_suc>(20251);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_userapparatus_suc>(20261);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_userapparatusdel_suc>(20271);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletrainup_suc>(20221);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplesome_suc>(20301);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplesome_err>(20302);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplesomebind_suc>(20311);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplesomebind_err>(20312);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopledel_suc>(20321);
			// The check ids 20331 to 20355 are spread out and interleaved with the 20351/20352
			// list pair, so look at the whole block before choosing a new number.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplecheck_suc>(20331);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplecheck_err>(20332);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplechecking_suc>(20335);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplecheck_upsuc>(20341);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplechangejp_suc>(20371);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplecheckend_suc>(20345);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplechangedomeye_suc>(20381);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplechangecontrol_suc>(20391);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_manualentryt_suc>(20401);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_manualentryt_idsuc>(20421);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peoplecheckid_suc>(20355);
			// The manual-entry list pair 20411/20412 sits between the single ids 20401 and 20421.
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_manualentryt_listsuc, RESP_cmd_manualentryt_listover>(20411, 20412);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_gameinfo_suc, RESP_cmd_gameinfo_over>(20431, 20432);
			TSingleton<ProtoManager>.Instance.AddProtocol<RESP_cmd_peopletraininginfo_suc, RESP_cmd_peopletraininginfo_over>(20451, 20452);
		}
	}
}
