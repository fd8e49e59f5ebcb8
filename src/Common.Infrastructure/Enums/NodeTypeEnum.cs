/*
 * Node kinds, numbered from Folder at 0 to LostEdits at 5.
 */
namespace Common.Infrastructure.Enums
{
    public enum NodeTypeEnum
    {
        Folder,
        Album,
        SingleImageEdits,
        RecentAdded,
        RecentlyEdited,
        LostEdits
    }
}
