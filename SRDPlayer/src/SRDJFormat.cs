/*
 * Plain holder for the package.json fields that DebugLogExporter fills.
 */
using UnityEngine;

public class SRDJFormat
{
    public string name { get; set; }
    public string displayName { get; set; }
    public string version { get; set; }
    public string unity { get; set; }
    public string description { get; set; }

}
