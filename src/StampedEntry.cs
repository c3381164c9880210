/*
 * Mutable record of a path, tag, count and timestamp; the three-argument constructor leaves tag
 * null.
 */
using System;

sealed class StampedEntry
{
    public string path;
    public string tag;
    public int count;
    public DateTime timestamp;

    public StampedEntry()
    {
    }

    public StampedEntry(string path, int count, DateTime timestamp)
    {
        this.path = path;
        this.count = count;
        this.timestamp = timestamp;
    }
}
