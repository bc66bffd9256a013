/*
 * Fixes the byte sizes of the SL2 input and output buffers.
 */
namespace Belrador.SL2.Constants
{
  internal static class InternalConstants
  {
    internal const byte SL2_INPUT_BUFFER_SIZE = 32;
    internal const byte SL2_OUTPUT_BUFFER_SIZE = 16;
  }
}
