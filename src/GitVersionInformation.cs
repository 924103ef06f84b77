/*
 * Holds the program's version as fixed strings in static fields, all set by the static
 * constructor. Nothing here derives one value from another, so related values such as SemVer and
 * MajorMinorPatch agree only because they are written to match.
 */
namespace LANRITRO.MakeHwf
{
    internal static class GitVersionInformation
    {
        public static string Major;
        public static string Minor;
        public static string Patch;
        public static string PreReleaseTag;
        public static string PreReleaseTagWithDash;
        public static string PreReleaseLabel;
        public static string PreReleaseNumber;
        public static string BuildMetaData;
        public static string BuildMetaDataPadded;
        public static string FullBuildMetaData;
        public static string MajorMinorPatch;
        public static string SemVer;
        public static string LegacySemVer;
        public static string LegacySemVerPadded;
        public static string AssemblySemVer;
        public static string FullSemVer;
        public static string InformationalVersion;
        public static string BranchName;
        public static string Sha;
        public static string NuGetVersionV2;
        public static string NuGetVersion;
        public static string CommitsSinceVersionSource;
        public static string CommitsSinceVersionSourcePadded;
        public static string CommitDate;
        /// <summary>
        /// The runtime runs this once, before any field is first read, so readers do not see the
        /// fields unset.
        /// </summary>
        static GitVersionInformation()
        {
            Major = "2";
            Minor = "4";
            Patch = "0";
            PreReleaseTag = "";
            PreReleaseTagWithDash = "";
            PreReleaseLabel = "";
            PreReleaseNumber = "";
            BuildMetaData = "";
            BuildMetaDataPadded = "";
            FullBuildMetaData = "Branch.origin/master.Sha.da468e2e763828a014bbb6490fa15ef6f7a3e89f";
            // Major, Minor and Patch joined by dots: 2, 4 and 0 give 2.4.0; AssemblySemVer adds a
            // fourth part, 0.
            MajorMinorPatch = "2.4.0";
            SemVer = "2.4.0";
            LegacySemVer = "2.4.0";
            LegacySemVerPadded = "2.4.0";
            AssemblySemVer = "2.4.0.0";
            FullSemVer = "2.4.0";
            // SemVer and FullBuildMetaData joined by a plus sign, which semantic versioning uses
            // to mark build metadata.
            InformationalVersion = "2.4.0+Branch.origin/master.Sha.da468e2e763828a014bbb6490fa15ef6f7a3e89f";
            BranchName = "origin/master";
            Sha = "da468e2e763828a014bbb6490fa15ef6f7a3e89f";
            NuGetVersionV2 = "2.4.0";
            NuGetVersion = "2.4.0";
            CommitsSinceVersionSource = "0";
            // The commit count above, 0, left-padded with zeros to four digits.
            CommitsSinceVersionSourcePadded = "0000";
            CommitDate = "2017-03-23";
        }
    }
}
