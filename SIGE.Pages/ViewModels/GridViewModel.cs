using System.Collections.Generic;

namespace SIGE.Pages.ViewModels
{
    /// <summary>A search grid the applications' forms embed: its element's ID, the hidden field that keeps the row chosen and
    /// the action (controller, action) that reads its rows.</summary>
    public class GridViewModel
    {
        public string GridId { get; set; }
        public string SelectedId { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
    }

    /// <summary>A search grid of rows of <typeparamref name="T"/>, with its first rows when the view binds them.</summary>
    public class GridProcuraGenericaViewModel<T> : GridViewModel
    {
        /// <summary>Only teachers and pupils are searched (the grid's group list is theirs).</summary>
        public bool SoProfessoresEAlunos { get; set; }
        public IEnumerable<T> GridViewModel { get; set; }
    }
}
