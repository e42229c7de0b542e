using QuabeLor.Core.Types;
using QuabeLor.Pages.MVC;
using SIGE.Business.Apps;

namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>A view model that is itself a row of TDO's table (it carries the same [Table]): Save writes it as it stands.</summary>
    public abstract class SigeItemViewModel<TDO, TVM> : IItemViewModel<TDO> where TVM : SigeItemViewModel<TDO, TVM>, new()
    {
        public Result<long> Save()
        {
            return App.DB2.Save((TVM)this);
        }
    }
}
