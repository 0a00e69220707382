/// <summary>
/// Checks proposed names with three separate tests that each return true to reject. One test covers
/// disallowed or whitespace characters plus a per-language letter check, one looks for embedded
/// slang or reserved words from built-in comma-separated lists, and one rejects a weighted length
/// outside 4 to 16. Beyond the fixed character array the class holds no state, so the tests can be
/// called in any order.
/// </summary>
public static class NameChecker
{
    // 특수문자 있는지 확인 하기
    static char[] a_SpecStr = new char[] 
    { 
        ')', '(', '%', '^', '!', '@', '$', '#', '&', '|', '\'', '.', '[', ']'
		, '\x0081', '\x008D', '\x008F', '\x0090', '\x009D', '\x00AD'     // 특수문자 추가

        , '*', '`', ',', '?', '"', ':', ';', '[', ']', '{', '}'
        , '+', '=', '\\', '<', '>'

    };

    /// <summary>
    /// Rejects null or empty input, any listed character and any whitespace; with NONE nothing
    /// further is checked. For KOREAN, each character other than ASCII digits and letters must be a
    /// Hangul syllable, so "abc한글" passes and "abcé" fails. ENGLISH, FRENCH, GERMEN, SPAIN and
    /// values not named in the switch accept any remaining character.
    /// </summary>
    public static bool HasSpecialChar(string s, int langType)
    {
        if (string.IsNullOrEmpty(s)) { return true; } // null 이면 막는다

        if (s.IndexOfAny(a_SpecStr) >= 0) { return true; } // 특수문자가 있으면 막아낸다.

        // 특수문자가 없다면 이 부분 타야됨
        // 공백은 막음

        for (int a = 0; a < s.Length; a++)
        {
            if (char.IsWhiteSpace(s[a]))
            {
                return true; 
            }

            if (langType == (int)eLangType.NONE) continue;

            if (((s[a] >= '0') && (s[a] <= '9')) ||
                ((s[a] >= 'a') && (s[a] <= 'z')) ||
                ((s[a] >= 'A') && (s[a] <= 'Z')))
            {

            }
            else
            {
                switch (langType)
                {
                    case (int)eLangType.KOREAN:
                        // 유니 코드 범위 한글 : U+AC00 - U+D7AF
                        if (s[a] >= '\xAC00' && s[a] <= '\xD7AF')
                        {

                        
                        }
                        else
                        {
                            return true;    // 한글이 아니다
                        }
                        
                        break;

                    case (int)eLangType.ENGLISH:
                    case (int)eLangType.FRENCH:
                    case (int)eLangType.GERMEN:
                    case (int)eLangType.SPAIN:
                        break; 
                }
            }
        }

        return false;   // 정상
    }


    /// <summary>
    /// 비속어가 있으면 true, 없으면 false
    /// </summary>
    public static bool HasSlang(string name)
    {
        string[] a_slangList;
        string[] reserveWordList;
        string strSlang;
        string returnStr = string.Empty;
        string replaceStr = string.Empty;
        string checkStr = string.Empty;
        string tmpName = name.Replace(" ", string.Empty);
        int oldIdx = 1;
        string[] checkString = name.Split(' ');
        string jcSlang = "좆,좇,개새끼,소새끼,병신,지랄,씨팔,십팔,찌랄,쌍년,쌍놈,빙신,좆까,좆같은게,얍삽,재섭,잡놈,"
                        +"벼엉신,바보새끼,씹새끼,씨발,시벌,씨벌,떠그랄,좆밥,짜져,추천아이디,추/천/인,쉐이,싸가지,"
                        +"미친,미친넘,찌랄,씨밸넘,시발,좃까,씹팔놈,씹새,씨방새,씨부랄,썅년,쌍놈,개같은년,개같은놈,"
                        +"육시랄,니미뽕,좃같은,씨방,썅놈,개판";
                        
        string jcReserv = "새끼,바보,님아,님들아,죽습니다,추천인,추천id,니기미,등신,개쓰레기";

        a_slangList = jcSlang.Split(',');
        reserveWordList = jcReserv.Split(',');

        // Slang is searched in the name with spaces removed, so a slang word broken up by spaces
        // is still found.
        for (int i = 0; i < a_slangList.Length; i++) { // 비속어에서 필터링 되는지 검사
            strSlang = a_slangList[i];

            if (tmpName.IndexOf(strSlang) != -1) {
                return true;
            }
        }

        // Rebuilds checkStr as the space-free name cut back into the original word lengths, each
        // word prefixed by a space; "ab cd" gives " ab cd". Reserved words are then matched only
        // within a word, not across a space.
        for (int a = 0; a < checkString.Length; a++) { // 원형 비교용 tmpString생성
            int nLength = checkString[a].Length;

            oldIdx = returnStr.Length;

            returnStr += tmpName.Substring(oldIdx, nLength);
            checkStr += ' ' + tmpName.Substring(oldIdx, nLength);
        }

        for (int i = 0; i < reserveWordList.Length; i++) { // 예약어에서 필터링 되는지 검사
            strSlang = reserveWordList[i];
            if (checkStr.IndexOf(strSlang) != -1) {
                return true;
            }
            for (int j = 0; j < strSlang.Length; j++) {
                replaceStr += "*";
            }
            checkStr = checkStr.Replace(strSlang, replaceStr);
        }

        return false;
    }

    /// <summary>
    /// 길이가 허용 범위를 벗어나면 true, 허용 범위 안이면 false
    /// </summary>
    public static bool IsInvalidLength(string name)
    {
        // Counts ASCII digits and letters as 1.3333 and every other character as 2, truncates the
        // sum, and accepts 4 to 16. Twelve letters give 15 and pass, 13 give 17 and fail, 3 give 3
        // and fail, and 8 Hangul syllables give 16 and pass.
        if(string.IsNullOrEmpty(name))
            return true;

        int nameLenth = 0;
        float fLenth = 0;

        for (int i = 0; i < name.Length; i++) {
            if ((name[i] >= '0' && name[i] <= '9') || (name[i] >= 'a' && name[i] <= 'z') || (name[i] >= 'A' && name[i] <= 'Z')) {
                fLenth += 1.3333f;
            }
            else {
                fLenth += 2f;
            }
        }

        nameLenth = (int)fLenth;

        if (nameLenth < 4 || nameLenth > 16)
        {
            return true;
        }

        return false;
    }
}
