using System;

namespace AssetBundleSystem
{
    /// <summary>
    /// Names of the asset bundles (README: "Asset bundles in packs"). Each asset is its own bundle. The
    /// manifest names a bundle by its asset's path ("assets/resources/ui/icon.prefab",
    /// "assets/art/scene/map/900.unity"); in the packs it is that path without "assets/resources/" or
    /// "assets/art/", plus ".ab" ("ui/icon.prefab.ab"), so that its first folder names its pack, as
    /// AFileWrapper looks packs up.
    /// </summary>
    public static class AssetBundleLoadUtility
    {
        private const string ResourcesRoot = "assets/resources/";
        private const string ArtRoot = "assets/art/";
        private const string BundleExt = ".ab";

        /// <summary>The manifest bundle; its one asset is named "AssetBundleManifest".</summary>
        public static string manifestInPck = "other/assetbundles" + BundleExt;

        public static string NormalizePath(string path)
        {
            return path.Replace('\\', '/').ToLowerInvariant();
        }

        public static string AssetNameToFileInPck(string assetName)
        {
            return RelativeFileToFileInPck(assetName);
        }

        /// <summary>
        /// A non-scene name is taken as under "assets/resources/", a scene's (isScene) as under
        /// "assets/art/"; the loader asks the manifest which one it knows.
        /// </summary>
        public static string FileInPckToRelativeFile(string fileInPck, bool isScene)
        {
            if (!CustomEndsWith(fileInPck, BundleExt))
                return string.Empty;
            return (isScene ? ArtRoot : ResourcesRoot) + fileInPck.Substring(0, fileInPck.Length - BundleExt.Length);
        }

        public static string RelativeFileToFileInPck(string relativeFile)
        {
            if (relativeFile.StartsWith(ResourcesRoot, StringComparison.Ordinal))
                return relativeFile.Substring(ResourcesRoot.Length) + BundleExt;
            if (relativeFile.StartsWith(ArtRoot, StringComparison.Ordinal))
                return relativeFile.Substring(ArtRoot.Length) + BundleExt;
            return string.Empty;
        }

        /// <summary>The first folder: "ui/icon.prefab.ab" is in the pack "ui" (package/ui.pck).</summary>
        public static string GetPckName(string fileInPck)
        {
            int slash = fileInPck.IndexOf('/');
            return slash > 0 ? fileInPck.Substring(0, slash) : string.Empty;
        }

        public static bool CustomEndsWith(string str, string end)
        {
            return str.EndsWith(end, StringComparison.Ordinal);
        }
    }
}
