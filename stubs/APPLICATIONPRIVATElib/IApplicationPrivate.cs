// Stand-in for Unity Pro's APPLICATIONPRIVATElib.IApplicationPrivate (COM interop): the private side of the
// Unity Pro application, of which the driver only hides the editor window.
using System.Runtime.InteropServices;

namespace APPLICATIONPRIVATElib
{
    [Guid("B3E16ADD-9FA4-4AFE-AF37-2C3AC5068EDA")]
    public interface IApplicationPrivate
    {
        /// <summary>Hides the Unity Pro window (HMI).</summary>
        void HideHMI();
    }
}
