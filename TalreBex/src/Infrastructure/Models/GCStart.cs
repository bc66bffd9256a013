using TalreBex.Infrastructure.Interfaces;
using Belrador.SL2.Controllers;

namespace TalreBex.Infrastructure.Models
{
    /// <summary>
    /// Drives the chromatograph start outputs by name; each write goes straight through to the
    /// controller.
    /// </summary>
    internal class GCStart : IGCStart
    {
        private readonly UnicardController _UnicardController;
      
        internal GCStart(UnicardController controller)
        {
            _UnicardController = controller;
        }

        /// <summary>
        /// Gets or sets the gc start a.
        /// </summary>
        /// <value>
        /// The gc start a.
        /// </value>
        public bool GCStartA
        {
            // Each access looks the output up by name; an unknown name fails here.
            get { return _UnicardController.GetGCOut(@"GCStartA").Value; }
            set { _UnicardController.GetGCOut(@"GCStartA").SetValue(value); }
        }

        /// <summary>
        /// Gets or sets the gc start b.
        /// </summary>
        /// <value>
        /// The gc start b.
        /// </value>
        public bool GCStartB
        {
            get { return _UnicardController.GetGCOut(@"GCStartB").Value; }
            set { _UnicardController.GetGCOut(@"GCStartB").SetValue(value); }
        }
    }
}
