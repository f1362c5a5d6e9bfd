/*
 * Describes one place in a rack: its position, whether it accepts bus X and Ethernet, and the
 * module package assigned to it, all as plain settable values with no checks between them.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    public class Slot : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.ISlot
    {
        /// <summary>
        /// Position is not checked against any rack size; any int, including a negative one, is
        /// stored.
        /// </summary>
        private int _iPosition;

        /// <summary>
        /// Indicates whether the slot supports Bus X.
        /// </summary>
        private bool _bSupportsBusX;

        private bool _bSupportsEthernet;

        public int Position
        {
            get
            {
                return _iPosition;
            }
            set
            {
                _iPosition = value;
            }
        }

        public bool SupportsBusX
        {
            get
            {
                return _bSupportsBusX;
            }
            set
            {
                _bSupportsBusX = value;
            }
        }

        public bool SupportsEthernet
        {
            get
            {
                return _bSupportsEthernet;
            }
            set
            {
                _bSupportsEthernet = value;
            }
        }

        /// <summary>
        /// Holds the assigned package by reference; it is null until set, and assigning null clears
        /// it.
        /// </summary>
        private IModulePackage module;

        public IModulePackage AssociatedModule
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
            }
        }
    }
}
