using System;
using System.Collections.Generic;

namespace Belrador.SL2.Protocols
{
    /// <summary>
    /// A type that stores input buffers for testing purposes.
    /// </summary>
    internal sealed class TestingInputBuffers
    {
        /// <summary>
        /// Position of the next buffer to hand out; it wraps to 0 after the last one.
        /// </summary>
        private int _Index;
        private readonly List<byte[]> _Buffers = new List<byte[]>();

        /// <summary>
        /// Constructs an instance of <see cref="TestingInputBuffers"/>.
        /// </summary>
        internal TestingInputBuffers()
        {
            // All ten test buffers are built once, when the instance is created.
            LoadInputBuffers();
        }

        /// <summary>
        /// Loads the next buffer with test data.
        /// </summary>
        /// <param name="input">The input from to be loaded.</param>
        internal void LoadNextTestInput(byte[] input)
        {
            // If we're at the end of the buffer list
            // go back to the begining.
            //
            if (_Index >= _Buffers.Count) { _Index = 0; }
            //

            // Copy the next buffer to the read input.
            //
            Buffer.BlockCopy(_Buffers[_Index++], 0, input, 0, 32);
            //
        }

        /// <summary>
        /// buffer1 has 34 entries, but only the first 32 are copied into each test buffer.
        /// </summary>
        private void LoadInputBuffers()
        {
            var buffer1 = new byte[] { 1, 120,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100, 50, 100,
                50, 100 };

            // Generates 10 very similar buffers...
            for (var i = 0; i < 10; i++)
            {
                // Each buffer is 32 bytes, the same length as a device reply.
                var buffer = new byte[32];

                for (var j = 0; j < 32; j++)
                {
                    // Even-numbered buffers add i to every byte, so the first byte becomes 1, 3,
                    // 5, 7 or 9, while odd ones keep it at 1.
                    if (i % 2 == 0)
                    {
                        buffer[j] = Convert.ToByte(buffer1[j] + i);
                    }
                    else
                    {
                        buffer[j] = buffer1[j];
                    }
                }
                // Ten buffers cycle in order: identical odd buffers alternate with shifted even
                // ones.
                _Buffers.Add(buffer);
            }
        }
    }
}
