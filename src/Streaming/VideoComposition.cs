/*
 * Describes an MP4 composition job: an input path and an output path, plus a list of segments.
 * Each segment gives start and end timestamps in milliseconds and a file name.
 */
using System;

namespace DrateZa.Streaming
{
    public class sVideoCompositionSegment
    {
        public UInt32       StartTimeStampMS;
        public UInt32       EndTimeStampMS;
        public String       InputFilename;
    }

    public class VideoCompositionMP4
    {
        public String                       InputVideoFilePath;
        public String                       OutputVideoFilePath;
        public sVideoCompositionSegment[]   SegmentList;
    }
}
