/*
 * Exception carrying the requested time as TimeToLoad; the one-argument constructor builds its
 * message from that time, and the others take a message and an optional inner exception.
 */
using System;

public class VideoNotLoadedException : Exception
{

    public double TimeToLoad { get; }

    public VideoNotLoadedException(double timeToLoad) : base(String.Format("Video is not loaded. Requested time: {0}", timeToLoad))
    {
        TimeToLoad = timeToLoad;
    }

    public VideoNotLoadedException(double timeToLoad, string message) : base(message)
    {
        TimeToLoad = timeToLoad;
    }

    public VideoNotLoadedException(double timeToLoad, string message, Exception inner) : base(message, inner)
    {
        TimeToLoad = timeToLoad;
    }
}
