using System.Collections.Generic;

namespace SIGE.Pages.ViewModels
{
    /// <summary>A search grid of rows of T: its element's ID, the hidden field that takes the chosen row's ID, and the action
    /// that reads its rows (the grid starts with <see cref="GridViewModel"/>).</summary>
    public class GridProcuraGenericaViewModel<T>
    {
        public GridProcuraGenericaViewModel()
        {
            GridViewModel = new List<T>();
        }

        public string GridId { get; set; }
        public string SelectedId { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public IEnumerable<T> GridViewModel { get; set; }
    }
}
