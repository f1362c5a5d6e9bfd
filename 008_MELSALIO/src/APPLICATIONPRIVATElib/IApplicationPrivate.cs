/*
 * COM interface bound to an external application by type identity, exposing one call, HideHMI, at
 * dispatch id 3.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace APPLICATIONPRIVATElib
{
    [CompilerGenerated]
    [DefaultMember("GetGlobalFlag")]
    [TypeIdentifier]
    [Guid("B3E16ADD-9FA4-4AFE-AF37-2C3AC5068EDA")]
    [ComImport]
    public interface IApplicationPrivate
    {
        [DispId(3)]
        void HideHMI();
    }
}
