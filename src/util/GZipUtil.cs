/*
 * Compresses and decompresses with GZip in two forms. Whole files gain or lose a ".rtfc"
 * extension. Strings are turned into Base64 text that starts with the original byte length.
 * CompressString and DecompressString are a matched pair: the 4-byte length prefix written by one
 * is required by the other to size its output buffer.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace JovialNotepad.util
{
    public static class GZipUtil
    {
        public static void Compress(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            using (FileStream inFile = fi.OpenRead())
            {
                // Hidden files and files already ending in ".rtfc" are left alone. For anything
                // else, "notes.txt" is written to "notes.txt.rtfc", and File.Create overwrites any
                // existing copy.
                if (((File.GetAttributes(fi.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden) &&
                    (fi.Extension != ".rtfc"))
                {
                    using (FileStream outFile = File.Create(fi.FullName + ".rtfc"))
                    {
                        using (GZipStream Compress = new GZipStream(outFile, CompressionMode.Compress))
                        {
                            inFile.CopyTo(Compress);
                        }
                    }
                }
            }
        }

        public static void Decompress(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            using (FileStream inFile = fi.OpenRead())
            {
                string curFile = fi.FullName;
                // The last extension is removed to get the output name, so "notes.txt.rtfc"
                // decompresses to "notes.txt", overwriting that file if it exists.
                string origName = curFile.Remove(curFile.Length - fi.Extension.Length);
                using (FileStream outFile = File.Create(origName))
                {
                    using (GZipStream Decompress = new GZipStream(inFile, CompressionMode.Decompress))
                    {
                        Decompress.CopyTo(outFile);
                    }
                }
            }
        }


        public static string CompressString(string value)
        {
            var result = string.Empty;

            var inputBytes = Encoding.UTF8.GetBytes(value);

            using (var inputStream = new MemoryStream(inputBytes))
            using (var outputStream = new MemoryStream())
            {
                // leaveOpen is true because disposing the GZipStream is what writes the final
                // compressed data. outputStream must stay open after that so it can be read.
                using (var gZipStream = new GZipStream(outputStream, CompressionMode.Compress, true))
                {
                    inputStream.CopyTo(gZipStream);
                }

                outputStream.Position = 0;

                var outputBytes = new byte[outputStream.Length];
                outputStream.Read(outputBytes, 0, outputBytes.Length);

                // The compressed bytes are shifted right by 4 so that the UTF-8 length of the
                // input can sit in front, in the machine's byte order. For "abc" on a
                // little-endian machine, the prefix is 03 00 00 00.
                var outputBytesComplete = new byte[outputBytes.Length + 4];
                Buffer.BlockCopy(outputBytes, 0, outputBytesComplete, 4, outputBytes.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(inputBytes.Length), 0, outputBytesComplete, 0, 4);

                result = Convert.ToBase64String(outputBytesComplete);
            }

            return result;
        }

        public static string DecompressString(string value)
        {
            var result = string.Empty;

            // The input must be Base64 of at least 4 bytes. Shorter or non-Base64 input makes
            // FromBase64String or ToInt32 throw.
            var inputBytes = Convert.FromBase64String(value);

            using (var outputStream = new MemoryStream())
            {
                var originalLength = BitConverter.ToInt32(inputBytes, 0);

                // Only the bytes after the length prefix are the GZip data, so they are copied
                // into a stream of their own before decompressing.
                outputStream.Write(inputBytes, 4, inputBytes.Length - 4);

                var outputBytes = new byte[originalLength];
                outputStream.Position = 0;

                using (var gZipStream = new GZipStream(outputStream, CompressionMode.Decompress))
                {
                    int offset = 0;
                    int read;
                    // Read may return fewer bytes than requested, so the loop keeps reading until
                    // the recorded length is filled or the stream ends. If the data ends early,
                    // the rest of the buffer stays as zero bytes.
                    while (offset < outputBytes.Length &&
                           (read = gZipStream.Read(outputBytes, offset, outputBytes.Length - offset)) > 0)
                    {
                        offset += read;
                    }
                }

                result = Encoding.UTF8.GetString(outputBytes);
            }

            return result;
        }
    }
}
