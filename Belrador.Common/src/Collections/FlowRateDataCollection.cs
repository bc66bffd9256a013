/*
 * Caps the queue at 255 FlowRateData records; each enqueue past that drops the oldest.
 */
namespace Belrador.Common.Collections
{
    public class FlowRateDataCollection : FixedConcurrentQueue<FlowRateData>
    {
        public FlowRateDataCollection() : base(255)
        {

        }
    }
}
