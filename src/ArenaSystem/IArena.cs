/*
 * Arena user contracts: one extends IUser and syncs into Arena, the other syncs into ArenaHero.
 */
using Common.Database.Vo;

namespace ArenaSystem
{
    public interface IArenaUser : IUser
    {
        bool SyncMyInfoToArena(Arena arena);
    }

    public interface IArenaHeroUser
    {
        bool SyncMyInfoToArenaHero(ArenaHero arenaHero);
    }
}
