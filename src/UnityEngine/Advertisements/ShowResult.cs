/*
 * Enumerates three show outcomes, Failed, Skipped and Finished, valued 0, 1 and 2.
 */
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2,
    }
}
