namespace DaldaDor
{
    /// <summary>
    /// One asset to replace: its name, the file that holds it (inside Unity3DBundle when that is
    /// set) and the embedded payload that takes its place.
    /// </summary>
    public class AssetReplaceInfo
    {
        public string AssetName { get; set; }
        public string ResourcesFile { get; set; }
        public string RawDatFile { get; set; }
        public string Unity3DBundle { get; set; }
        public bool isReqPathID { get; set; }
    }
}
