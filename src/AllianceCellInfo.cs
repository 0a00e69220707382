/*
 * Row data for a guild list scroller: one guild and its cell position.
 */
using GuildSystem;

public class AllianceCellInfo
{
    public int cellIdx;
    public Guild guild;
}
