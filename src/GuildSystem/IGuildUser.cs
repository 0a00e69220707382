using Common.Database.Vo;

namespace GuildSystem
{
    /// <summary>
    /// Adds guild sync on top of IUser: my info goes to the guild, and the guild name comes back.
    /// </summary>
    public interface IGuildUser : IUser
    {
        bool SyncMyInfoToGuild(GuildUserInfo guildUserInfo);

        bool SyncGuildInfoToMyInfo(GuildUserInfo guildUserInfo);
    }
}
