using System;

namespace SIGE.Pages.Models
{
    /// <summary>A lesson of a timetable as the scheduler shows it: its time, description, rooms and colours.</summary>
    public class HorarioViewModel
    {
        public long ID { get; set; }
        public string Title { get; set; }
        public string description { get; set; }
        public DateTime start { get; set; }
        public DateTime end { get; set; }
        public string Salas { get; set; }
        public string ColorBack { get; set; }
        public string ColorText { get; set; }
    }
}
