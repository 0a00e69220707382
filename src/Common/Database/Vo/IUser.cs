/*
 * Byte-backed language enum (English 0, Korean 1) and the IUser getters for id, level and
 * language.
 */
namespace Common.Database.Vo
{
    public enum eLanguage : byte
    {
        English,
        Korean
    }

    public interface IUser
    {
        long GetUserIdForExternalSystem();

        int GetLevelForExternalSystem();

        eLanguage GetLanguageForExternalSystem();
    }
}
