/*
 * Turns the signed-byte result codes that the server returns for guild, friendly arena, production
 * training and golden island requests into a pass/fail answer, and folds server reward items into
 * a pending list that is later applied to the inventory. Each of the four checks returns true only
 * for its own OK code. For every other code it either writes a debug log, when
 * UIManager.s_Instance is null, or opens a notice, resource-shortage or connection-warning popup.
 * SetRewardItem and SetApplyReward share m_rewardItemInfo: SetRewardItem adds or merges rewards
 * one at a time, then SetApplyReward passes each entry to the inventory, calls the notify data and
 * empties the list.
 */
using UnityEngine;
using LitJson;

public partial class EpicTales : MonoBehaviour
{
    /// <summary>
    /// Returns true only when retCode equals GUILD_ERROR_CODE_E.OK, so a caller can branch on the
    /// result. Every other value, known or unknown, reports a message and then returns false. The
    /// check on UIManager.s_Instance decides how the message is reported: with no UI manager the
    /// code only goes to the debug log, and with one a popup opens. The two switch blocks list
    /// almost the same codes, so a new guild code has to be added to both blocks to be reported
    /// either way.
    /// </summary>
    public bool GuildErrorCheck(sbyte retCode)
    {
        // With no UI manager instance, nothing is shown to the player. Each case writes Korean
        // text, with the numeric code appended, to the error log through DBG.LogError.
        if (UIManager.s_Instance == null)
        {
            // retCode is an sbyte and every case label casts an enum member to int, so a label
            // matches when the byte's numeric value equals that member's value. A negative byte
            // matches only a member whose value is the same negative number.
            switch (retCode)
            {
                // OK is the only case that returns directly. Every other case breaks out of the
                // switch and reaches the shared return false after it.
                case (int)GUILD_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)GUILD_ERROR_CODE_E.TEMPORARILY_ERROR:
                    {
                        // The appended code is read back from the enum member rather than from
                        // retCode. Because this case already matched, the two are the same number.
                        DBG.LogError("잠시 후 다시 시도해주십시오. (error code: " + (int)GUILD_ERROR_CODE_E.TEMPORARILY_ERROR + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_MEMBER:
                    {
                        DBG.LogError("이미 길드원입니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_MEMBER + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_JOINED:
                    {
                        DBG.LogError("이미 다른 길드에 가입되어 있습니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_JOINED + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_REQUESTER:
                    {
                        DBG.LogError("이미 대상 길드에 가입 요청한 상태입니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_REQUESTER + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_MEMBER:
                    {
                        DBG.LogError("길드원이 아니어서 작업을 수행할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_MEMBER + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_REQUESTER:
                    {
                        DBG.LogError("길드에 가입 요청한 사용자가 아닙니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_REQUESTER + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_EXISTED:
                    {
                        DBG.LogError("길드이 존재하지 않아 작업을 수행할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_EXISTED + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_AUTHORIZED:
                    {
                        DBG.LogError("권한이 없어 해당 작업을 수행할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NO_AUTHORIZED + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.MEMBERS_FULL:
                    {
                        DBG.LogError("길드원이 가득 찼습니다. (error code: " + (int)GUILD_ERROR_CODE_E.MEMBERS_FULL + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REQUESTER_FULL:
                    {
                        DBG.LogError("대상 길드의 가입 요청 목록이 가득 찼습니다. (error code: " + (int)GUILD_ERROR_CODE_E.REQUESTER_FULL + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.PLAYER_REQUESTER_FULL:
                    {
                        DBG.LogError("사용자의 길드 가입 요청 목록이 가득 찼습니다. (error code: " + (int)GUILD_ERROR_CODE_E.PLAYER_REQUESTER_FULL + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REJOIN_NEED_MORE_DAYS:
                    {
                        DBG.LogError("대상 길드에서 탈퇴한지 얼마 되지 않아 재가입을 할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.REJOIN_NEED_MORE_DAYS + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MATCHED_LEVEL:
                    {
                        DBG.LogError("플레이어의 레벨이 대상 길드의 가입 요구 레벨보다 낮아 가입 요청을 할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NO_MATCHED_LEVEL + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INVALID_GUILD_ID:
                    {
                        DBG.LogError("길드 정보에 오류가 있습니다. 재접속 후 다시 시도하세요. (error code: " + (int)GUILD_ERROR_CODE_E.INVALID_GUILD_ID + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.DUPLICATED_NAME:
                    {
                        DBG.LogError("길드 이름이 기존 길드과 중복됩니다. 이름을 변경한 후 다시 시도하세요. (error code: " + (int)GUILD_ERROR_CODE_E.DUPLICATED_NAME + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NAME_TOO_LONG:
                    {
                        // The character limits quoted in this message are only text. This method
                        // never measures a name.
                        DBG.LogError("길드이름이 너무 깁니다. 한글기준 8글자, 영문기준 12글자 이하로 입력하세요. (error code: " + (int)GUILD_ERROR_CODE_E.NAME_TOO_LONG + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NAME_TOO_SHORT:
                    {
                        DBG.LogError("길드이름이 너무 짧습니다. 한글기준 2글자, 영문기준 4글자 이상으로 입력하세요. (error code: " + (int)GUILD_ERROR_CODE_E.NAME_TOO_SHORT + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_SAME_GUILD:
                    {
                        DBG.LogError("이미 대상 길드의 길드원입니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_SAME_GUILD + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_JOINED_DIFFERENT_GUILD:
                    {
                        DBG.LogError("이미 다른 길드의 길드원입니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_JOINED_DIFFERENT_GUILD + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REQUESTER_NOT_EXIST:
                    {
                        DBG.LogError("길드에 가입 요청이 되어 있지 않습니다. (error code: " + (int)GUILD_ERROR_CODE_E.REQUESTER_NOT_EXIST + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MATCHED_CHARACTER_LEVEL:
                    {
                        DBG.LogError("영주님의 레벨이 부족합니다. (error code: " + (int)GUILD_ERROR_CODE_E.NO_MATCHED_CHARACTER_LEVEL + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_ENOUGH_GOLD:
                    {
                        DBG.LogError("골드가 부족합니다. (error code: " + (int)GUILD_ERROR_CODE_E.NO_ENOUGH_GOLD + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_EVENT:
                    {
                        DBG.LogError("길드회식이 이미 진행중입니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_EVENT + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.CANNNT_JOIN_EVENT:
                    {
                        DBG.LogError("길드회식이 종료되어 참여할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.CANNNT_JOIN_EVENT + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_EVENT_JOIN:
                    {
                        DBG.LogError("이미 길드회식에 참여하였습니다. (error code: " + (int)GUILD_ERROR_CODE_E.ALREADY_EVENT_JOIN + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MORE_MAGIC:
                    {
                        DBG.LogError("더 이상 마력부여를 수행할 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NO_MORE_MAGIC + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_JOIN_EVENT:
                    {
                        DBG.LogError("마력부여를 수행하지 않아 보상을 받을 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_JOIN_EVENT + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_MATCHED_MEMBER:
                    {
                        DBG.LogError("참여자가 부족하여 해당 보상을 받을 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_MATCHED_MEMBER + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_ENOUGH_SPACE:
                    {
                        DBG.LogError("인벤토리가 가득 차서 보상을 받을 수 없습니다. (error code: " + (int)GUILD_ERROR_CODE_E.NOT_ENOUGH_SPACE + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INSUFFICIENT_FUNDS:
                    {
                        DBG.LogError("길드 포인트가 부족합니다. (error code: " + (int)GUILD_ERROR_CODE_E.INSUFFICIENT_FUNDS + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.DB_ERROR:
                    {
                        DBG.LogError("DB 에러입니다. (error code: " + (int)GUILD_ERROR_CODE_E.DB_ERROR + ")");
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INVALID_ARENA_TAYPE:
                    {
                        DBG.LogError("아레나 타입이 맞지 않습니다. (error code: " + (int)GUILD_ERROR_CODE_E.INVALID_ARENA_TAYPE + ")");
                        break;
                    }
                // Codes that match no case go to DBG.Log rather than DBG.LogError, logged as the
                // raw retCode with no text. This includes DAILY_INIT, RESTART and ALL_KICK, which
                // only the UI branch below handles.
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }

            // Every non-OK code in this branch ends here, whether a named case or the default
            // logged it.
            return false;
        }
        else
        {
            // With a UI manager present, each case opens a popup instead of logging. The notice
            // cases call ShowPopup first and then pass the string from Translation.GetStr to
            // m_NoticePopup.Setting.
            switch (retCode)
            {
                // OK returns true before any popup call, so a successful result never touches the
                // UI.
                case (int)GUILD_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)GUILD_ERROR_CODE_E.TEMPORARILY_ERROR:
                    {
                        // ArenaErrorCheck's TEMPORARILY_ERROR case reads the same id 296, so the
                        // entry behind it serves both checks.
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(296));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_MEMBER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(322));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_JOINED:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(323));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_REQUESTER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(324));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_MEMBER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(325));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_REQUESTER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(326));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_EXISTED:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(327));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_AUTHORIZED:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(328));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.MEMBERS_FULL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(329));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REQUESTER_FULL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(330));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.PLAYER_REQUESTER_FULL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(331));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REJOIN_NEED_MORE_DAYS:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(332));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MATCHED_LEVEL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(333));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INVALID_GUILD_ID:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(334));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.DUPLICATED_NAME:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(335));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NAME_TOO_LONG:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(336));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NAME_TOO_SHORT:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(337));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_SAME_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(338));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_JOINED_DIFFERENT_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(339));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.REQUESTER_NOT_EXIST:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(340));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MATCHED_CHARACTER_LEVEL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        // This case reads id 6003, well outside the run of ids used by the
                        // neighbouring guild cases. Each case names its own id, so nothing here
                        // depends on the ids being consecutive.
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(6003));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_ENOUGH_GOLD:
                    {
                        // A gold shortage is the only guild case that opens TermsNotSatisfyPopup
                        // instead of the notice popup, configured with TermsNotSatisfyKind_E.Gold.
                        // ProductionTrainingErrorCheck uses the same pattern for NO_GOLD_COND and
                        // NO_GEM_COND.
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_EVENT:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(341));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.CANNNT_JOIN_EVENT:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(342));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALREADY_EVENT_JOIN:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(343));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NO_MORE_MAGIC:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(344));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_JOIN_EVENT:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(345));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_MATCHED_MEMBER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(346));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.NOT_ENOUGH_SPACE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(347));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INSUFFICIENT_FUNDS:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        // INSUFFICIENT_FUNDS reads id 4232 rather than continuing the neighbouring
                        // run. Each id is looked up on its own.
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(4232));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.DB_ERROR:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        // The DB_ERROR cases of the guild, arena and golden island checks all use
                        // id 307.
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(307));
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.INVALID_ARENA_TAYPE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        // GoldenIslandErrorCheck's INVALID_ARENA_TAYPE case uses the same id 308.
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(308));
                        break;
                    }
                // Only this UI branch handles DAILY_INIT, RESTART and ALL_KICK. They bypass
                // UIManager: they activate the warningPopup GameObject reached through s_Instance
                // and pass the matching ConnectWarningState_E with an empty string.
                case (int)GUILD_ERROR_CODE_E.DAILY_INIT:
                    {
                        // The GameObject is activated before Setting is called on the component.
                        // All four checks use this same order for the three warning codes.
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit, string.Empty);
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.RESTART:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
                        break;
                    }
                case (int)GUILD_ERROR_CODE_E.ALL_KICK:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
                        break;
                    }
                // Unknown codes still open no popup in this branch. They are logged as the raw
                // value, so the player sees nothing and the caller only gets false.
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }

            // As in the log branch, every non-OK path returns false here, the warning-popup cases
            // included.
            return false;
        }
    }

    /// <summary>
    /// Has the same shape as GuildErrorCheck, but for FRIENDLY_ARENA_ERROR_CODE_E: true only for
    /// OK, and otherwise a debug log without a UI manager or a popup with one. The UI branch knows
    /// four codes the log branch lacks: IN_SAME_GUILD and the three connection-warning codes. In
    /// the log branch those four fall to the default and are logged as a bare number.
    /// </summary>
    public bool ArenaErrorCheck(sbyte retCode)
    {
        // The branch depends only on whether UIManager.s_Instance is null at the moment of the
        // call.
        if (UIManager.s_Instance == null)
        {
            switch (retCode)
            {
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                // Arena codes come from their own enum, so a number here need not mean what the
                // same number means in GuildErrorCheck. A guild code passed to this method would
                // be read against the arena enum.
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.TEMPORARILY_ERROR:
                    {
                        DBG.LogError("잠시 후 다시 시도해주십시오. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.TEMPORARILY_ERROR + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_USE:
                    {
                        // NOT_USE has its own log line here and its own text id 303 in the UI
                        // branch. It is reported like any other failure and returns false.
                        DBG.LogError("사용안함. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_USE + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_BATTLE:
                    {
                        DBG.LogError("이미 상대가 대전 중입니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_BATTLE + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.TIME_OVER:
                    {
                        DBG.LogError("시간이 초과하여 대전이 무효처리 되었습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.TIME_OVER + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.REMATCH_WAITTIME_OVER:
                    {
                        DBG.LogError("재대전 시간이 아직 남아있어 영웅대전을 시작할 수 없습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.REMATCH_WAITTIME_OVER + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.CHALLENGE_COUNT_OVER:
                    {
                        DBG.LogError("현재 도전 횟수를 모두 사용했습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.CHALLENGE_COUNT_OVER + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.RIVAL_RANK_LOW:
                    {
                        DBG.LogError("대상의 랭킹이 더 낮아 영웅대전을 시작할 수 없습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.RIVAL_RANK_LOW + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.DEFENSE_HERO_COUNT_ERROR:
                    {
                        DBG.LogError("방어 영웅 등록이 실패하였습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.DEFENSE_HERO_COUNT_ERROR + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_RANKED:
                    {
                        DBG.LogError("보상정보에 랭킹이 등록되어 있지 않습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_RANKED + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_REWADED:
                    {
                        DBG.LogError("이미 영웅대전 보상을 받은 상태입니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_REWADED + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.INVALID_SERVER_TIME:
                    {
                        DBG.LogError("서버 오류로 작업을 수행할 수 없습니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.INVALID_SERVER_TIME + ")");
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.DB_ERROR:
                    {
                        DBG.LogError("DB 에러입니다. (error code: " + (int)FRIENDLY_ARENA_ERROR_CODE_E.DB_ERROR + ")");
                        break;
                    }
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }

            // Every non-OK arena code in the log branch, named or unknown, returns false here.
            return false;
        }
        else
        {
            // Most arena notices use ids 348 to 356. Ids 296 and 307 are shared with the other
            // checks, and IN_SAME_GUILD uses 2039.
            switch (retCode)
            {
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.TEMPORARILY_ERROR:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(296));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_USE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(303));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_BATTLE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(348));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.TIME_OVER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(349));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.REMATCH_WAITTIME_OVER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(350));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.CHALLENGE_COUNT_OVER:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(351));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.RIVAL_RANK_LOW:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(352));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.DEFENSE_HERO_COUNT_ERROR:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(353));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.NOT_RANKED:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(354));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.ALREADY_REWADED:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(355));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.INVALID_SERVER_TIME:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(356));
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.DB_ERROR:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(307));
                        break;
                    }

                // These three connection-warning cases match the ones in GuildErrorCheck: they
                // activate warningPopup through s_Instance and set the same ConnectWarningState_E
                // values.
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.DAILY_INIT:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit, string.Empty);
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.RESTART:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
                        break;
                    }
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.ALL_KICK:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
                        break;
                    }
                // IN_SAME_GUILD appears only in this branch. Without a UI manager it reaches the
                // default and is logged as a number.
                case (int)FRIENDLY_ARENA_ERROR_CODE_E.IN_SAME_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2039));
                        break;
                    }

                // An unknown arena code opens no popup and is logged as its raw value before false
                // is returned.
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }

            return false;
        }
    }

    /// <summary>
    /// Maps PRODUCTION_TRAINING_ERROR_CODE_E codes with the same two branches. Its log-branch
    /// messages have no code suffix, and in the UI branch several cases both log and show a popup.
    /// The first three failure cases log the translated string itself, so the log holds the same
    /// text the player sees. The gold and gem cases log a fixed Korean line and open
    /// TermsNotSatisfyPopup.
    /// </summary>
    public bool ProductionTrainingErrorCheck(sbyte retCode)
    {
        if (UIManager.s_Instance == null)
        {
            switch (retCode)
            {
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.OVER_SLOT_NUM:
                    {
                        // Unlike the guild and arena messages, these log lines do not append the
                        // numeric code, so only the text tells the cases apart.
                        DBG.LogError("슬롯 번호가 초과 되었습니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.CLOSE_LVL_HOUSE_FARM:
                    {
                        DBG.LogError("수련장이 오픈 되지 않았습니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.ALREADY_POINT_HOUSE_FARM:
                    {
                        DBG.LogError("아직 수련 중입니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GOLD_COND:
                    {
                        DBG.LogError("골드가 부족합니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GEM_COND:
                    {
                        DBG.LogError("보석이 부족합니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_HERO_INFO_HOUSE_FARM:
                    {
                        DBG.LogError("영웅정보가 없습니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_HOUSE_LEVEL:
                    {
                        DBG.LogError("수련장 등급보다 수련 횟수가 많습니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_MAX_POINT:
                    {
                        // The point limit named in this message is only text. No count is compared
                        // in this method.
                        DBG.LogError("최대 5포인트까지 수련이 가능합니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GET_POINT_HOUSE_FARM:
                    {
                        DBG.LogError("수련 완료를 해야 합니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_HERO_LEVEL:
                    {
                        DBG.LogError("영웅레벨 보다 수련 횟수가 많습니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.CANT_GET_POINT_HOUSE_FARM:
                    {
                        DBG.LogError("수련 중이 아닙니다.");
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.ALREADY_MAX_GRADE:
                    {
                        DBG.LogError("이미 최대 등급입니다.");
                        break;
                    }

                // This default has no braces, unlike the others, but does the same thing: it logs
                // retCode and falls through to return false.
                default:
                    DBG.Log(retCode);
                    break;
            }

            // Every non-OK production code in the log branch returns false here.
            return false;
        }
        else
        {
            switch (retCode)
            {
                // OK returns true before any logging or popup.
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.OVER_SLOT_NUM:
                    {
                        // The same id 357 is looked up twice, once for the log and once for the
                        // popup, so both show the same string.
                        DBG.LogError(Translation.GetStr(357));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(357));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.CLOSE_LVL_HOUSE_FARM:
                    {
                        DBG.LogError(Translation.GetStr(358));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(358));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.ALREADY_POINT_HOUSE_FARM:
                    {
                        DBG.LogError(Translation.GetStr(359));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(359));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GOLD_COND:
                    {
                        DBG.LogError("골드가 부족합니다");
                        // NO_GOLD_COND and NO_GEM_COND open TermsNotSatisfyPopup set to Gold and
                        // Gem, after logging a fixed Korean line rather than a translated one.
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GEM_COND:
                    {
                        DBG.LogError("보석이 부족합니다");
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_HERO_INFO_HOUSE_FARM:
                    {
                        // This case logs a fixed Korean line but shows the translated id 360, so
                        // its log and popup text can differ.
                        DBG.LogError("영웅정보가 없습니다");
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(360));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_HOUSE_LEVEL:
                    {
                        // From this case on, the production cases only show the popup and write
                        // nothing to the log.
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(361));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_MAX_POINT:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(362));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.NO_GET_POINT_HOUSE_FARM:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(363));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.MORE_POINT_HERO_LEVEL:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(364));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.CANT_GET_POINT_HOUSE_FARM:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(365));
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.ALREADY_MAX_GRADE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(366));
                        break;
                    }
                // The connection-warning codes behave the same here as in the guild and arena
                // checks.
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.DAILY_INIT:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit, string.Empty);
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.RESTART:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
                        break;
                    }
                case (int)PRODUCTION_TRAINING_ERROR_CODE_E.ALL_KICK:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
                        break;
                    }

                default:
                    DBG.Log(retCode);
                    break;
            }

            // Every path that did not return true in the UI switch ends here with false.
            return false;
        }
    }

    /// <summary>
    /// Maps GOLDEN_ISLAND_ERROR_CODE_E codes in the same two-branch way. Its final return false
    /// sits after the if/else rather than inside each branch. Both branches reach it once their
    /// switch ends without returning, so the result is still true only for OK.
    /// </summary>
    public bool GoldenIslandErrorCheck(sbyte retCode)
    {
        // The branch depends only on whether UIManager.s_Instance is null when the method runs.
        if (UIManager.s_Instance == null)
        {
            switch (retCode)
            {
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_LEAGUE_TYPE:
                    {
                        // Most messages in this log branch carry no code suffix. The DB_ERROR and
                        // INVALID_ARENA_TAYPE cases below do append it.
                        DBG.LogError("리그 타입이 잘못 되었습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_PARAM:
                    {
                        DBG.LogError("데이터 입력이 잘못 되었습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALLREADY_REWAD_DAY:
                    {
                        DBG.LogError("이미 일일보상을 수령하였습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALLREADY_REWAD_WEEK:
                    {
                        DBG.LogError("이미 주간보상을 수령하였습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_DAILY_REWARD:
                    {
                        DBG.LogError("일일보상을 수령 할 수 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_WEEKLY_REWARD:
                    {
                        DBG.LogError("주간보상을 수령 할 수 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_RANKING_DATA:
                    {
                        DBG.LogError("랭킹 정보가 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_MATCH_RANK_ID:
                    {
                        DBG.LogError("등록 되어있지 않습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_RANKING_GUILD:
                    {
                        DBG.LogError("길드의 랭킹정보가 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_REGISTER_GUILD:
                    {
                        DBG.LogError("길드 정보가 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_JOIN_GUILD:
                    {
                        DBG.LogError("길드에 가입되어 있지않습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALREADY_GUILD_WEEKLY_REWARD:
                    {
                        DBG.LogError("이미 길드 주간보상을 수령하였습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_GUILD_WEEKLY_REWARD:
                    {
                        DBG.LogError("길드 주간 보상을 받을 수 없습니다.");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.DB_ERROR:
                    {
                        // Only DB_ERROR and INVALID_ARENA_TAYPE append the numeric code here,
                        // worded like the guild check's cases of the same names.
                        DBG.LogError("DB 에러입니다. (error code: " + (int)GOLDEN_ISLAND_ERROR_CODE_E.DB_ERROR + ")");
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_ARENA_TAYPE:
                    {
                        DBG.LogError("아레나 타입이 맞지 않습니다. (error code: " + (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_ARENA_TAYPE + ")");
                        break;
                    }
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }

            return false;
        }
        else
        {
            switch (retCode)
            {
                // OK returns true at once. Every other path breaks out and reaches the return
                // after the if/else.
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.OK:
                    {
                        return true;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_LEAGUE_TYPE:
                    {
                        // The first three UI cases log the translated text before showing it. The
                        // cases after them only show it.
                        DBG.LogError(Translation.GetStr(2262));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(2262));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_PARAM:
                    {
                        DBG.LogError(Translation.GetStr(2263));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(2263));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALLREADY_REWAD_DAY:
                    {
                        DBG.LogError(Translation.GetStr(2264));
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                            Translation.GetStr(2264));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALLREADY_REWAD_WEEK:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2265));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_DAILY_REWARD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2666));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_WEEKLY_REWARD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2267));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_RANKING_DATA:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2268));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_MATCH_RANK_ID:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2269));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_RANKING_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2270));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_REGISTER_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2271));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.NO_JOIN_GUILD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2272));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALREADY_GUILD_WEEKLY_REWARD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2273));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_GUILD_WEEKLY_REWARD:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(2274));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.DB_ERROR:
                    {
                        // DB_ERROR and INVALID_ARENA_TAYPE reuse ids 307 and 308 from the other
                        // checks instead of golden island ids.
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(307));
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.INVALID_ARENA_TAYPE:
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(
                        Translation.GetStr(308));
                        break;
                    }
                // The three connection-warning codes use warningPopup through s_Instance, as in
                // the other three checks.
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.DAILY_INIT:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit, string.Empty);
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.RESTART:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
                        break;
                    }
                case (int)GOLDEN_ISLAND_ERROR_CODE_E.ALL_KICK:
                    {
                        s_Instance.warningPopup.gameObject.SetActive(true);
                        s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
                        break;
                    }
                // An unknown golden island code opens no popup. It is logged as the raw number.
                default:
                    {
                        DBG.Log(retCode);
                        break;
                    }
            }
        }
        // This is the shared exit for both branches: every path that did not return true in its
        // switch arrives here.
        return false;
    }

    /// <summary>
    /// Wraps one server reward in a RewardItem and fills its totalCnt according to its kind. It
    /// then either adds that count to a list entry with the same vnum or appends the new item to
    /// m_rewardItemInfo. The method always returns the newly built item, carrying only this
    /// reward's count, even when that count was merged into an older entry and the new item was not
    /// added.
    /// </summary>
    public RewardItem SetRewardItem(SvrRewardItem svrRewardItem)
    {
        // itemKind, cnt and vnum used below are all read from this new RewardItem, as its
        // constructor set them from svrRewardItem.
        RewardItem tempRewardItem = new RewardItem(svrRewardItem);

        // The kind decides totalCnt. A Hero counts as exactly one whatever cnt holds, and the
        // other listed kinds take cnt unchanged. A kind not listed keeps whatever totalCnt the
        // constructor left.
        switch (tempRewardItem.itemKind)
        {
            case eItemKind.Hero:
                {
                    // A hero reward with cnt 3 still gets totalCnt 1.
                    tempRewardItem.totalCnt = 1;
                    break;
                }
            case eItemKind.SoulStone:
                {
                    // SoulStone takes cnt here but has no case in the merge switch below. Each
                    // soul stone reward therefore stays a separate list entry.
                    tempRewardItem.totalCnt = tempRewardItem.cnt;
                    break;
                }
            case eItemKind.Avatar:
                {
                    tempRewardItem.totalCnt = tempRewardItem.cnt;
                    break;
                }
            case eItemKind.Item:
                {
                    tempRewardItem.totalCnt = tempRewardItem.cnt;
                    break;
                }
            // All the currency-like kinds share one rule: totalCnt equals cnt.
            case eItemKind.Gold:
            case eItemKind.Gem:
            case eItemKind.Shoes:
            case eItemKind.SkillGem:
            case eItemKind.Coin1:
            case eItemKind.Coin2:
            case eItemKind.Coin3:
            case eItemKind.Coin4:
            case eItemKind.Coin5:
                {
                    tempRewardItem.totalCnt = tempRewardItem.cnt;
                    break;
                }
        }

        // isMatched records whether any existing entry absorbed this reward, and it decides
        // whether the item is appended after the loop.
        bool isMatched = false;
        // The loop does not stop at the first match. If the list held two mergeable entries with
        // this vnum, both would get the count added.
        for (int i = 0; i < m_rewardItemInfo.Count; ++i)
        {
            RewardItem originRewardItem = m_rewardItemInfo[i];
            // Entries match on vnum alone. The stored entry's kind is not compared; only the new
            // item's kind decides whether a merge happens.
            if (originRewardItem.vnum == tempRewardItem.vnum)
            {
                // Only Avatar, Item and the currency kinds merge. Hero and SoulStone have no case
                // here, so they never set isMatched and are always appended. For example, if the
                // list holds an Item with vnum 500 and totalCnt 3 and a new Item with vnum 500 and
                // cnt 2 arrives, the stored totalCnt becomes 5 and the new item is not appended.
                switch (tempRewardItem.itemKind)
                {
                    case eItemKind.Avatar:
                        {
                            // The count is added to the entry taken from the list at index i, not
                            // to the new item.
                            originRewardItem.totalCnt += tempRewardItem.totalCnt;
                            isMatched = true;
                            break;
                        }
                    case eItemKind.Item:
                        {
                            originRewardItem.totalCnt += tempRewardItem.totalCnt;
                            isMatched = true;
                            break;
                        }
                    case eItemKind.Gold:
                    case eItemKind.Gem:
                    case eItemKind.Shoes:
                    case eItemKind.SkillGem:
                    case eItemKind.Coin1:
                    case eItemKind.Coin2:
                    case eItemKind.Coin3:
                    case eItemKind.Coin4:
                    case eItemKind.Coin5:
                        {
                            originRewardItem.totalCnt += tempRewardItem.totalCnt;
                            isMatched = true;
                            break;
                        }
                }
            }
        }

        // A reward that merged with nothing is appended. The list ends up with one entry per
        // merged vnum plus one per hero or soul stone reward.
        if (isMatched == false)
        {
            m_rewardItemInfo.Add(tempRewardItem);
        }

        // The caller gets the new item either way. Its totalCnt is this reward's own count, never
        // the merged sum.
        return tempRewardItem;
    }

    /// <summary>
    /// Applies every reward gathered by SetRewardItem. Each entry in m_rewardItemInfo goes to
    /// AddRewardItemToInven in list order, then m_InfoNotifyData.setNotify is called, and finally
    /// the list is emptied so the same rewards are not applied again on a later call.
    /// </summary>
    public void SetApplyReward()
    {
        // With an empty list the loop is skipped, but setNotify and Clear below still run.
        if (m_rewardItemInfo.Count > 0)
        {
            for (int i = 0; i < m_rewardItemInfo.Count; ++i)
            {
                // Entries are passed in the order they were first appended. A merged reward
                // arrives as one entry carrying the summed totalCnt.
                AddRewardItemToInven(m_rewardItemInfo[i]);
            }
        }

        // setNotify is called only after the whole batch has been passed to the inventory, and it
        // runs once per call rather than once per item.
        m_InfoNotifyData.setNotify();
        // Clearing last ends the batch. Rewards that SetRewardItem adds after this start a new
        // list for the next SetApplyReward.
        m_rewardItemInfo.Clear();
    }
}
