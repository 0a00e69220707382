/*
 * Sample guild user that gives its id and level to external systems and always reports English as
 * its language. Syncing runs both ways: SyncGuildInfoToMyInfo copies the guild name into this
 * user, while SyncMyInfoToGuild first does that, then writes id, level, name and connect time into
 * the guild record. It returns whether that guild record changed.
 */
using System;
using Common;
using Common.Database.Vo;

namespace GuildSystem
{
    public class GuildUserSample : IUser, IGuildUser
    {
        public GuildUserSample(long id,int level,string playerName)
        {
            this.id = id;
            this.level = level;
            this.playerName = playerName;
            // Connect time is the UTC moment of construction.
            this.conTime = DateTime.UtcNow;
        }

        public virtual long id { get; set; }
        public virtual int level { get; set; }
        public virtual string playerName { get; set; }
        public virtual DateTime conTime { get; set; }
        public virtual int armorVnum { get; set; }
        public virtual string guildName { get; set; }

        public virtual long GetUserIdForExternalSystem()
        {
            return id;
        }

        public virtual int GetLevelForExternalSystem()
        {
            return level;
        }

        public virtual eLanguage GetLanguageForExternalSystem()
        {
            return eLanguage.English;
        }


        public virtual bool SyncGuildInfoToMyInfo(GuildUserInfo guildUserInfo)
        {
            var tempGuildName = guildUserInfo.GName;
            // A null guild name is stored as empty, so this returns true only when the name truly
            // differs from the current one.
            if(null == tempGuildName)
                tempGuildName = string.Empty;

            if(this.guildName != tempGuildName)
            {
                this.guildName = tempGuildName;
                return true;
            }

            return false;
        }


        public virtual bool SyncMyInfoToGuild (GuildUserInfo guildUserInfo)
        {
            var changed = false;

            // This call's result is discarded; only changes written to guildUserInfo below count
            // toward the return value.
            this.SyncGuildInfoToMyInfo(guildUserInfo);

            if (guildUserInfo.Id != this.id)
            {
                guildUserInfo.Id = this.id;
                changed = true;
            }

            if (guildUserInfo.LordLevel != this.level)
            {
                guildUserInfo.LordLevel = this.level;
                changed = true;
            }

            if (guildUserInfo.PlayerName != this.playerName)
            {
                guildUserInfo.PlayerName = this.playerName;
                changed = true;
            }

            if (guildUserInfo.ConTime != this.conTime)
            {
                guildUserInfo.ConTime = this.conTime;
                changed = true;
            }

            return changed;
        }
    }
}
