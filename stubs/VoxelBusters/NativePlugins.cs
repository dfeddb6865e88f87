// Stand-in for VoxelBusters Native Plugins (only the share result type; no native sharing).
namespace VoxelBusters.NativePlugins
{
    public enum eShareResult { }
}
