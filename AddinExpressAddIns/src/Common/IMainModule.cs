using AddinExpress.MSO;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// Implemented by the add-in module, so that the add-in's manager reaches the module and its
    /// Outlook events component.
    /// </summary>
    public interface IMainModule
    {
        OBDELIXOutlookAppEvents GetEvents();

        OBDELIXAddinModule Instance { get; }
    }
}
