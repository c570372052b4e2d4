/*
 * Plain records: a target user id with its ad link and a read flag, a collected lead, and a timed
 * log entry whose ToString gives the line shown in the log list.
 */
using System;

namespace Obsalin
{
    public class LeadTarget
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public bool IsRead { get; set; }
    }

    public class Lead
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string City { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Tool { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }

        public override string ToString() => $"{Time:HH:mm:ss} [{Category}] {Tool}: {Message}";
    }
}
