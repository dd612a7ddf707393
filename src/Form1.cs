/*
 * Loads a Sun AU audio file chosen by the user, shows its header fields in a text box, and plays
 * it through the Windows PlaySound API. Opening a file runs OpenAuFile, which stops any sound that
 * is playing and calls ParseAuFile. ParseAuFile reads the big-endian header, displays it, and
 * converts the sample bytes into WAV-ordered PCM stored in pcmData, together with sampleRate,
 * channels and bitsPerSample. The Play button wraps that shared state in an in-memory WAV image
 * with BuildWaveFile and hands a pinned pointer to PlaySound. Play stays disabled until a parse
 * succeeds, so PlayAudio only sees data from the last good file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Media;
using System.Windows.Forms;

namespace auPlayer {
    /// <summary>
    /// Single window that owns all of the parsing, conversion and playback state, with its controls
    /// built in code by the constructor.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class Form1 : Form
    {
        private Button btnOpen;
        /// <summary>
        /// Enabled only after ParseAuFile succeeds, and disabled again on any load failure.
        /// </summary>
        private Button btnPlay;
        private TextBox txtInfo;

        /// <summary>
        /// Playable samples in WAV byte order, either signed 16-bit little-endian or unsigned
        /// 8-bit; null means no file is ready and PlayAudio returns at once.
        /// </summary>
        private byte[] pcmData;
        /// <summary>
        /// Header values from the last parsed file; BuildWaveFile copies them into the fmt chunk,
        /// so they must describe pcmData.
        /// </summary>
        private int sampleRate;
        private short channels;
        /// <summary>
        /// Set from the encoding, not from the header: it is 16 for both u-law and 16-bit input,
        /// because u-law is expanded to 16-bit samples.
        /// </summary>
        private short bitsPerSample;

        /// <summary>
        /// PlaySound flags: SND_MEMORY means the pointer is a complete WAV image in memory,
        /// SND_ASYNC returns before playback ends, and SND_PURGE with a null sound stops playback.
        /// </summary>
        private const int SND_MEMORY = 0x4;
        private const int SND_ASYNC = 0x1;
        private const int SND_PURGE = 0x40;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The sound argument is an IntPtr so it can point at raw WAV bytes rather than at a file
        /// name string.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "PlaySound", CharSet = CharSet.Auto)]
        private static extern bool PlaySound(IntPtr pszSound, IntPtr hmod, int fdwSound);

        /// <summary>
        /// Pins the WAV buffer currently given to PlaySound; playback is asynchronous, so the
        /// buffer must stay fixed and alive after PlayAudio returns, and the handle is kept until
        /// the next play replaces it.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle wavHandle;

        public Form1()
        {
            // Form properties
            this.Text = "AU File Inspector / Player";
            this.Width = 800;
            this.Height = 500;
            this.Font = new Font("Consolas", 11f);
            this.BackColor = System.Drawing.Color.LightGray;
            // A fixed border and no maximize box keep the window at this size, so the hard-coded
            // control positions below stay valid.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Icon = My.Resources.Resources.AU2;
            this.CenterToScreen();

            btnOpen = new Button { Text = "Open AU File", Left = 10, Top = 10, Width = 120, BackColor = Color.LightBlue, AutoSize = true };
            btnOpen.Click += OpenAuFile;

            // Starts disabled because there is no pcmData until a file has been parsed.
            btnPlay = new Button { Text = "Play", Left = 140, Top = 10, Width = 120, BackColor = Color.LightGreen, Enabled = false, AutoSize = true };
            btnPlay.Click += PlayAudio;

            txtInfo = new TextBox {
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Left = 11,
                Top = 50,
                Width = 760,
                Height = 390,
                BackColor = Color.LightYellow,
                Font = new Font("Consolas", 11f)
            };

            Controls.Add(btnOpen);
            Controls.Add(btnPlay);
            Controls.Add(txtInfo);
        }

        /// <summary>
        /// A null sound with SND_PURGE stops this process's sound; it must run before a new sound
        /// starts or before the old buffer is unpinned.
        /// </summary>
        private void StopAudio()
        {
            PlaySound(IntPtr.Zero, IntPtr.Zero, SND_PURGE);
        }

        private void OpenAuFile(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "AU files|*.au|All files|*.*";
                // Cancelling the dialog returns without touching the current data or the Play
                // button.
                if (ofd.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    this.Text = "AU File Inspector / Player - " + ofd.FileName;
                    // Stops the previous file's sound so it never keeps playing while another
                    // file's header is on screen.
                    StopAudio();
                    ParseAuFile(ofd.FileName);
                    btnPlay.Enabled = true;
                }
                catch (Exception ex)
                {
                    // Any failure, including unsupported encodings and overflowing checked casts,
                    // clears pcmData and disables Play, so a half-parsed file is never played; the
                    // title and any header text already written stay visible.
                    pcmData = null;
                    btnPlay.Enabled = false;
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// The AU header is six big-endian 32-bit fields in this order: magic, data offset, data
        /// size, encoding, sample rate and channel count. The samples start at the data offset.
        /// Every error is thrown to OpenAuFile.
        /// </summary>
        private void ParseAuFile(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var br = new BinaryReader(fs))
            {
                uint magic = ReadBigEndianUInt32(br);
                // The first word must equal the AU magic value; anything else is rejected before
                // any other field is used.
                if (magic != 0x2E736E64)
                    throw new InvalidDataException("The file is not a valid Sun AU file.");

                uint dataOffset = ReadBigEndianUInt32(br);
                uint dataSize = ReadBigEndianUInt32(br);

                // An all-ones size marks an unknown length, and the size then becomes everything
                // from the offset to the end of the file; for example, offset 24 in a 1024-byte
                // file gives 1000.
                if (dataSize == 0xFFFFFFFF)
                    dataSize = checked((uint)(br.BaseStream.Length - dataOffset));

                // These two checks keep the later seek and read inside the file; the long cast
                // stops offset plus size from wrapping around in 32 bits.
                if (dataOffset >= br.BaseStream.Length)
                    throw new InvalidDataException("Invalid data offset.");

                if ((long)dataOffset + dataSize > br.BaseStream.Length)
                    throw new InvalidDataException("Audio data exceeds file length.");

                uint encoding = ReadBigEndianUInt32(br);
                // Checked casts turn out-of-range header values into OverflowException; for
                // example, a channel count of 70000 cannot fit in a short.
                sampleRate = checked((int)ReadBigEndianUInt32(br));
                channels = checked((short)ReadBigEndianUInt32(br));

                // Get AU file info
                string auInfo = GetAUFileInfo(fileName);

                // Display all information
                txtInfo.Clear();
                // The header is shown before the encoding is checked, so a file with an
                // unsupported encoding still displays its fields before the error message appears.
                txtInfo.AppendText("AU FILE INFORMATION " + System.Environment.NewLine + System.Environment.NewLine + 
                                 "Data Offset : " + dataOffset.ToString() + System.Environment.NewLine + 
                                 "Data Size   : " + dataSize.ToString() + System.Environment.NewLine + 
                                 "Encoding    : " + encoding.ToString() + ", " + auInfo + System.Environment.NewLine + 
                                 "Sample Rate : " + sampleRate.ToString() + System.Environment.NewLine + 
                                 "Channels    : " + channels.ToString() + " " + System.Environment.NewLine + 
                                 System.Environment.NewLine +
                                 "File Size   : " + FormatFileSize(new FileInfo(fileName).Length) + System.Environment.NewLine);

                // Seeks to the data offset instead of reading on from the header, which skips any
                // bytes between the six fields and the samples.
                fs.Position = dataOffset;
                // The size checks above keep this read within the file; the checked cast throws
                // for sizes above int.MaxValue.
                byte[] audioData = br.ReadBytes(checked((int)dataSize));

                switch (encoding)
                {
                    // Each u-law byte expands to two bytes, so pcmData is twice the data size.
                    case 1:
                        pcmData = MuLawToPcm(audioData);
                        bitsPerSample = 16;
                        break;

                    case 2:
                        // AU 8-bit linear samples are signed, while 8-bit WAV samples are
                        // unsigned; flipping the top bit shifts the range, so 0x00 (silence)
                        // becomes 0x80 and 0x80 (-128) becomes 0x00.
                        pcmData = Array.ConvertAll(audioData, b => (byte)(b ^ 0x80));
                        bitsPerSample = 8;
                        break;

                    case 3:
                        // 16-bit samples only need their byte order swapped to match WAV's
                        // little-endian order.
                        pcmData = Convert16BitBigEndianToLittleEndian(audioData);
                        bitsPerSample = 16;
                        break;
                    // Other encodings, including ones that GetEncodingString can name, are not
                    // played.
                    default:
                        throw new NotSupportedException("AU encoding " + encoding.ToString() + " is not supported.");
                }
            }
        }

        /// <summary>
        /// Swaps each byte pair, so 0x12 0x34 becomes 0x34 0x12; with an odd length the last input
        /// byte is not copied and the last output byte stays zero.
        /// </summary>
        private byte[] Convert16BitBigEndianToLittleEndian(byte[] data)
        {
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length - 1; i += 2)
            {
                result[i] = data[i + 1];
                result[i + 1] = data[i];
            }
            return result;
        }

        /// <summary>
        /// Opens the file a second time and returns only the description of the encoding field;
        /// problems become message text instead of exceptions, so this call never aborts
        /// ParseAuFile.
        /// </summary>
        private string GetAUFileInfo(string filePath)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // 24 bytes is the size of the six header fields read below.
                    if (fs.Length < 24)
                        return "Audio Information: Invalid AU file (too small)";
                    
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        uint magic = ReadBigEndianUInt32(br);
                        uint offset = ReadBigEndianUInt32(br);
                        uint dataSize = ReadBigEndianUInt32(br);
                        uint encoding = ReadBigEndianUInt32(br);
                        uint sampleRate = ReadBigEndianUInt32(br);
                        uint channels = ReadBigEndianUInt32(br);
                        
                        if (magic != 0x2E736E64)
                            return "Audio Information: Not a valid AU file";
                        
                        return GetEncodingString(encoding);
                    }
                }
            }
            catch (Exception ex)
            {
                return "Audio Information: Error reading AU header - " + ex.Message;
            }
        }

        /// <summary>
        /// Maps AU encoding codes to names for display only; ParseAuFile decides separately which
        /// codes it can decode.
        /// </summary>
        private string GetEncodingString(uint encoding)
        {
            switch (encoding)
            {
                case 1:
                    return "8-bit ISDN u-law";
                case 2:
                    return "8-bit linear PCM";
                case 3:
                    return "16-bit linear PCM";
                case 4:
                    return "24-bit linear PCM";
                case 5:
                    return "32-bit linear PCM";
                case 6:
                    return "32-bit IEEE floating point";
                case 7:
                    return "64-bit IEEE floating point";
                case 23:
                    return "8-bit ISDN u-law compressed";
                case 24:
                    return "8-bit ISDN u-law compressed (CCITT G.721 ADPCM)";
                case 27:
                    return "16-bit linear PCM compressed";
                default:
                    return $"Unknown encoding ({encoding})";
            }
        }

        /// <summary>
        /// Divides by 1024 until the value is under 1024 or the largest unit is reached, then shows
        /// up to two decimals: 1536 gives "1.5 KB", 1048576 gives "1 MB" and 500 gives "500 B".
        /// </summary>
        private string FormatFileSize(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int unitIndex = 0;
            double size = bytes;
            
            while (size >= 1024 && unitIndex < units.Length - 1)
            {
                size /= 1024;
                unitIndex++;
            }
            
            return string.Format("{0:0.##} {1}", size, units[unitIndex]);
        }

        private void PlayAudio(object sender, EventArgs e)
        {
            if (pcmData == null)
                return;

            StopAudio();

            // A fresh WAV image is built on each press from the stored PCM and header values.
            byte[] wavBytes = BuildWaveFile(pcmData, sampleRate, channels, bitsPerSample);
            // The previous buffer is unpinned only after StopAudio, so PlaySound is no longer
            // reading it when the garbage collector becomes free to move or reclaim it.
            if (wavHandle.IsAllocated)
                wavHandle.Free();
            // Pinning stops the garbage collector from moving the array while the asynchronous
            // PlaySound reads from its address.
            wavHandle = GCHandle.Alloc(wavBytes, GCHandleType.Pinned);

            bool success = PlaySound(wavHandle.AddrOfPinnedObject(), IntPtr.Zero, SND_ASYNC |
                         SND_MEMORY);

            // PlaySound reports only whether the sound could be started; with SND_ASYNC it returns
            // before playback finishes.
            if (!success)
                MessageBox.Show("Playback failed.");
        }

        /// <summary>
        /// Builds a 44-byte WAV header followed by the PCM data; BinaryWriter writes integers
        /// little-endian, which is the byte order RIFF requires.
        /// </summary>
        private byte[] BuildWaveFile(byte[] pcm, int sampleRate, short channels, short bitsPerSample)
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                bw.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after this field: 4 bytes of WAVE, 24 of fmt
                // chunk and 8 of data chunk header make the 36, plus the samples.
                bw.Write(36 + pcm.Length);
                bw.Write(System.Text.Encoding.ASCII.GetBytes("WAVE"));

                bw.Write(System.Text.Encoding.ASCII.GetBytes("fmt "));
                bw.Write(16);
                // Format tag 1 means uncompressed PCM, and the fmt chunk size of 16 written above
                // matches the fields written here.
                bw.Write((short)1);
                bw.Write(channels);
                bw.Write(sampleRate);
                // Bytes per second; for example, 8000 Hz, 1 channel and 16 bits give 8000*1*16/8 =
                // 16000, and the block align on the next write is 1*16/8 = 2 bytes per frame.
                int byteRate = sampleRate * channels * bitsPerSample / 8;
                bw.Write(byteRate);
                bw.Write((short)(channels * bitsPerSample / 8));
                bw.Write(bitsPerSample);

                bw.Write(System.Text.Encoding.ASCII.GetBytes("data"));
                bw.Write(pcm.Length);
                bw.Write(pcm);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes each u-law byte to a 16-bit sample and stores it low byte first through
        /// BitConverter, which is the order WAV needs on a little-endian machine.
        /// </summary>
        private byte[] MuLawToPcm(byte[] data)
        {
            byte[] output = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                short pcmSample = MuLawDecode(data[i]);
                byte[] bytes = BitConverter.GetBytes(pcmSample);
                output[i * 2] = bytes[0];
                output[i * 2 + 1] = bytes[1];
            }
            return output;
        }

        private short MuLawDecode(byte muLaw)
        {
            // U-law bytes are stored inverted, so the complement restores the sign bit, the 3-bit
            // exponent and the 4-bit mantissa.
            muLaw = (byte)~muLaw;
            int sign = (muLaw & 0x80);
            int exponent = (muLaw >> 4) & 0x07;
            int mantissa = (muLaw & 0x0F);

            // The bias 0x84 is added before shifting by the exponent and removed after it. For
            // example, 0xFF inverts to 0x00, giving (0+0x84)<<0 - 0x84 = 0. Input 0x00 inverts to
            // 0xFF, giving ((15<<3)+0x84)<<7 - 0x84 = 32124, which is then negated to -32124.
            int sample = ((mantissa << 3) + 0x84) << exponent;
            sample -= 0x84;
            if (sign != 0) sample = -sample;

            return (short)sample;
        }

        /// <summary>
        /// Reverses the four bytes so that BitConverter, which reads in host order, decodes
        /// big-endian file data on little-endian hosts; bytes 00 00 1F 40 give 8000. A short read
        /// throws EndOfStreamException, which ends parsing of a truncated header.
        /// </summary>
        private static uint ReadBigEndianUInt32(BinaryReader br)
        {
            var bytes = br.ReadBytes(4);
            if (bytes.Length != 4)
                throw new EndOfStreamException();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Windows Forms and the file dialog need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in finally, so the form's own resources are released even if
            // disposing components throws.
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "Form1";
        }
    }
}
