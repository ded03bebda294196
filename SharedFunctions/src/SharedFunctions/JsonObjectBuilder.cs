/*
 * Saves objects as gzip-compressed JSON files and loads them back using Newtonsoft.Json. Writing
 * turns the object into a JSON string, writes it through a StreamWriter into a memory buffer,
 * rewinds that buffer and copies it in 64 KB chunks into a GZipStream over a newly created file.
 * Reading reverses this: the file is decompressed in 4 KB chunks into memory, then decoded as
 * UTF-8 and deserialized.
 */
using System;
using System.Linq;
using System.Text;
// For file manipulation
using System.IO;

// for compression
using System.IO.Compression;
using Newtonsoft.Json;

// Other Usings

namespace SharedFunctions
{
    public static class JsonObjectBuilder
    {
        public static T UnzipFromFile<T>(string fileName)
        {
            Console.WriteLine("Before using (FileStream... ");
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {

                Console.WriteLine("Before using (MemoryStream mso... ");
                using (MemoryStream mso = new MemoryStream())
                {
                    Console.WriteLine("Before using (GZipStream gs... ");

                    using (GZipStream gs = new GZipStream(fs, CompressionMode.Decompress))
                    {
                        Console.WriteLine("Before  CopyTo(gs, mso)");
                        CopyTo(gs, mso);
                    }
                    // This runs after the GZipStream block has closed, so the whole decompressed
                    // content is already in the memory buffer.
                    return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(mso.ToArray()));
                }
            }
        }


        /// <summary>
        /// Copies until Read returns 0, which marks the end of the stream; neither stream is
        /// rewound or closed here.
        /// </summary>
        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096]; int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }


        public static void ZipToFile<T>(string dataFileAndPath, T obj)
        {
            string data = JsonConvert.SerializeObject(obj);
            ZipToFile(data, dataFileAndPath);
        }

        /// <summary>
        /// The argument order is the reverse of the generic overload: the JSON text comes first and
        /// the file path second.
        /// </summary>
        public static void ZipToFile(string data, string dataFileAndPath)
        {

            using (MemoryStream decompressedFileStream = new MemoryStream())

            {
                using (StreamWriter sw = new StreamWriter(decompressedFileStream))
                {
                    sw.Write(data);
                    sw.Flush();
                    // Rewinds after Flush so the copy loop below reads from the start; without it
                    // the loop would find nothing to read.
                    decompressedFileStream.Position = 0;
                    // File.Create replaces any existing file at this path.
                    using (var compressedFileStream = File.Create(dataFileAndPath))
                    {
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            byte[] buffer = new byte[65536];
                            int read;
                            while ((read = decompressedFileStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                compressionStream.Write(buffer, 0, read);
                            }
                        }
                    }

                }
            }
        }

    }
}
