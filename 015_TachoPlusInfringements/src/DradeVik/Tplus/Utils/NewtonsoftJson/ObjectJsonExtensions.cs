using DradeVik.Tplus.Utils.KellermannCompareNetObjects;

namespace DradeVik.Tplus.Utils.NewtonsoftJson
{
    /// <summary>
    /// Extension forms of NewtonsoftTplus.ToJson and CompareNetObjects.DeepDiff, as the
    /// infringement rules write their unit-test references (item.ToJson(path), item.DeepDiff(..)).
    /// </summary>
    public static class ObjectJsonExtensions
    {
        /// <summary> Writes item as JSON to filePath + ".JSON" (NewtonsoftTplus.ToJson).</summary>
        public static void ToJson<T>(this T item, string filePath)
        {
            NewtonsoftTplus.ToJson(item, filePath);
        }

        /// <summary> The number of differences between expected and actual (CompareNetObjects.DeepDiff).</summary>
        public static int DeepDiff<T>(this T expected, T actual, string diffFilePath = null, string header = null, CompareNetObjects.LogMode logMode = CompareNetObjects.LogMode.ShowIfDiffs, int maxDifferences = 20)
        {
            return CompareNetObjects.DeepDiff(expected, actual, diffFilePath, header, logMode, maxDifferences);
        }
    }
}
