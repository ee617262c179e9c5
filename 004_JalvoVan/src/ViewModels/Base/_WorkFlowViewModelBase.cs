using System;

namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Base of the workflow steps that have no view: RunWorkFlow chains dialogs and ends with
    /// exactly one call to the callback, through FinalStep (true) or CancelStep (false).
    /// </summary>
    public abstract class _WorkFlowViewModelBase : ViewModelBase
    {
        public abstract void RunWorkFlow(Action<bool?> callback);

        protected void FinalStep(Action<bool?> callback)
        {
            callback?.Invoke(true);
        }

        protected void CancelStep(Action<bool?> callback)
        {
            callback?.Invoke(false);
        }
    }
}
