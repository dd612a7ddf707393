/*
 * Tests for Form1 that work through reflection. They write small big-endian AU files to temp
 * paths, call the form's private ParseAuFile and then PlayAudio, and read its private controls or
 * the exceptions it throws. For playback, the test points the PLAYSOUND_FILE environment variable
 * at a temp file and expects the decoded WAV to be written there.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace auPlayer.Tests {
    public class Form1Tests
    {
        private static object Member(Form1 form, string name)
        {
            // A misspelt field name gives a null FieldInfo, so the test fails with a
            // NullReferenceException rather than an assertion message.
            return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(Form1 form, string name, params object[] args)
        {
            try
            {
                typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the inner exception so assertions see the form's own exception type and
                // message instead of the reflection wrapper.
                throw ex.InnerException;
            }
        }

        private static string WriteAu(uint magic, uint dataSize, uint encoding, uint rate, uint channels, byte[] data)
        {
            string path = Path.GetTempFileName();
            using (var ms = new MemoryStream())
            {
                // Each header field is written as a big-endian 32-bit word. The data offset is
                // fixed at 24 because six fields of 4 bytes each come before the data.
                foreach (uint field in new[] { magic, 24u, dataSize, encoding, rate, channels })
                    ms.Write(new[] { (byte)(field >> 24), (byte)(field >> 16), (byte)(field >> 8), (byte)field }, 0, 4);
                ms.Write(data, 0, data.Length);
                File.WriteAllBytes(path, ms.ToArray());
            }
            return path;
        }

        private static string WriteAu(uint encoding, uint rate, uint channels, byte[] data)
        {
            // Uses the valid AU magic and a data size that matches the bytes actually written.
            return WriteAu(0x2E736E64, (uint)data.Length, encoding, rate, channels, data);
        }

        [Fact]
        public void StartShowsTheWindowWithPlayDisabled()
        {
            using (var form = new Form1())
            {
                Assert.Equal("AU File Inspector / Player", form.Text);
                Assert.NotNull(form.Icon);
                Assert.False(((Button)Member(form, "btnPlay")).Enabled);
            }
        }

        [Fact]
        public void OpenShowsTheHeader()
        {
            // A 24-byte header plus 4 data bytes gives the 28-byte file size the test expects.
            string path = WriteAu(1, 8000, 2, new byte[] { 0xFF, 0x00, 0xFF, 0x00 });
            using (var form = new Form1())
            {
                Call(form, "ParseAuFile", path);
                string info = ((TextBox)Member(form, "txtInfo")).Text;
                Assert.Contains("Data Offset : 24", info);
                Assert.Contains("Data Size   : 4", info);
                Assert.Contains("Encoding    : 1, 8-bit ISDN u-law", info);
                Assert.Contains("Sample Rate : 8000", info);
                Assert.Contains("Channels    : 2", info);
                Assert.Contains("File Size   : 28 B", info);
            }
        }

        [Theory]
        [InlineData(0x2E736E65u, 1u, 1u, typeof(InvalidDataException), "The file is not a valid Sun AU file.")]
        [InlineData(0x2E736E64u, 9u, 1u, typeof(InvalidDataException), "Audio data exceeds file length.")]
        [InlineData(0x2E736E64u, 1u, 5u, typeof(NotSupportedException), "AU encoding 5 is not supported.")]
        public void OpenRejectsABadFile(uint magic, uint dataSize, uint encoding, Type error, string message)
        {
            // Each case has exactly one data byte. A claimed size of 9 runs past the end of the
            // file, and encoding 5 is rejected even with a valid header.
            string path = WriteAu(magic, dataSize, encoding, 8000, 1, new byte[] { 0 });
            using (var form = new Form1())
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Call(form, "ParseAuFile", path));
                Assert.IsType(error, ex);
                Assert.Equal(message, ex.Message);
            }
        }

        [Theory]
        [InlineData(1u, 16, new byte[] { 0xFF, 0x00 }, new byte[] { 0x00, 0x00, 0x84, 0x82 })]
        [InlineData(3u, 16, new byte[] { 0x00, 0x00, 0x82, 0x84 }, new byte[] { 0x00, 0x00, 0x84, 0x82 })]
        [InlineData(2u, 8, new byte[] { 0x00, 0x80, 0x7F }, new byte[] { 128, 0, 255 })]
        public void PlayHandsOverTheDecodedWave(uint encoding, short bits, byte[] data, byte[] samples)
        {
            // Worked cases: 8-bit signed input 0x00, 0x80 and 0x7F becomes unsigned 128, 0 and
            // 255. 16-bit big-endian 0x8284 is written little-endian as 84 82. For u-law, 0xFF
            // decodes to 0 and 0x00 decodes to -32124, which is also 84 82.
            string path = WriteAu(encoding, 11025, 2, data);
            string played = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("PLAYSOUND_FILE", played);
            using (var form = new Form1())
            {
                Call(form, "ParseAuFile", path);
                Call(form, "PlayAudio", null, EventArgs.Empty);
            }
            byte[] wav = File.ReadAllBytes(played);
            Assert.Equal("RIFFWAVE", System.Text.Encoding.ASCII.GetString(wav, 0, 4) + System.Text.Encoding.ASCII.GetString(wav, 8, 4));
            // These offsets follow the canonical 44-byte WAV header: channels at 22, sample rate
            // at 24, bits per sample at 34, and samples starting at 44.
            Assert.Equal(2, BitConverter.ToInt16(wav, 22));
            Assert.Equal(11025, BitConverter.ToInt32(wav, 24));
            Assert.Equal(bits, BitConverter.ToInt16(wav, 34));
            Assert.Equal(samples, System.Linq.Enumerable.Skip(wav, 44));
        }
    }
}
