/*
 * Guild join request keyed by its Id and GId pair, plus a user display record; all properties
 * carry LidParamAttribute.
 */
using UnityEngine;
using SimpleJson;
using Locus.NetMessage;

namespace GuildSystem
{
    public class GuildJoinReq : SyncInfo
    {
        [LidParamAttribute]
        public virtual long Id { get; set; }

        [LidParamAttribute]
        public virtual int GId { get; set; }
        /// <summary>
        /// Equal only when both Id and GId match; null and non-GuildJoinReq objects are never
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            var other = obj as GuildJoinReq;

            if (null == other)
                return false;

            if (Id == other.Id && GId == other.GId)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Hashes Id and GId joined by a pipe, e.g. Id 5 and GId 3 hash the string "5|3", so equal
        /// requests hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (Id + "|" + GId).GetHashCode();
        }

    }

    public class GuildUserInfoDTO
    {
        [LidParamAttribute]
        public virtual string PlayerName { get; set; }

        [LidParamAttribute]
        public virtual int LordLevel { get; set; }

        [LidParamAttribute]
        public virtual int LordIcon { get; set; }


    }
}
