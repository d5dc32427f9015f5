// Stand-in for Microsoft.Deployment.Compression.Cab: the cabinet file type the VS add-in (042)
// unpacks deployed assemblies with. Unpack reads the cabinet (the CAB format) and writes its files
// into the folder: stored and MSZIP folders are read (MSZIP through DeflateStream); Quantum or LZX
// folders and cabinets that span several files throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Microsoft.Deployment.Compression.Cab
{
    public class CabInfo
    {
        private readonly string path;

        public CabInfo(string path)
        {
            this.path = path;
        }

        public void Unpack(string destDirectory)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.ReadUInt32() != 0x4643534D)
                {
                    throw new InvalidDataException(path + " is not a cabinet file.");
                }
                reader.BaseStream.Position = 16;
                uint filesOffset = reader.ReadUInt32();
                reader.BaseStream.Position = 26;
                int folderCount = reader.ReadUInt16(), fileCount = reader.ReadUInt16(), flags = reader.ReadUInt16();
                if ((flags & 3) != 0)
                {
                    throw new NotSupportedException(path + " is one of a set of cabinets.");
                }
                reader.ReadUInt32(); // set id and number in the set
                int folderReserve = 0, dataReserve = 0;
                if ((flags & 4) != 0)
                {
                    int headerReserve = reader.ReadUInt16();
                    folderReserve = reader.ReadByte();
                    dataReserve = reader.ReadByte();
                    reader.BaseStream.Position += headerReserve;
                }
                var folders = new List<byte[]>();
                for (int i = 0; i < folderCount; i++)
                {
                    uint dataOffset = reader.ReadUInt32();
                    int blocks = reader.ReadUInt16(), compression = reader.ReadUInt16() & 0xF;
                    long next = reader.BaseStream.Position + folderReserve;
                    folders.Add(ReadFolder(reader, dataOffset, blocks, compression, dataReserve));
                    reader.BaseStream.Position = next;
                }
                reader.BaseStream.Position = filesOffset;
                for (int i = 0; i < fileCount; i++)
                {
                    int size = reader.ReadInt32(), offset = reader.ReadInt32(), folder = reader.ReadUInt16();
                    reader.ReadBytes(6); // date, time and attributes
                    var name = new List<byte>();
                    for (byte b; (b = reader.ReadByte()) != 0;)
                    {
                        name.Add(b);
                    }
                    string target = Path.Combine(destDirectory, Encoding.UTF8.GetString(name.ToArray()).Replace('\\', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var file = File.Create(target))
                    {
                        file.Write(folders[folder], offset, size);
                    }
                }
            }
        }

        // The uncompressed bytes of a folder, block by block.
        private byte[] ReadFolder(BinaryReader reader, uint dataOffset, int blocks, int compression, int dataReserve)
        {
            if (compression > 1)
            {
                throw new NotSupportedException(path + " uses Quantum or LZX compression, which is not read here.");
            }
            reader.BaseStream.Position = dataOffset;
            var output = new MemoryStream();
            for (int i = 0; i < blocks; i++)
            {
                reader.ReadUInt32(); // checksum
                int packed = reader.ReadUInt16(), unpacked = reader.ReadUInt16();
                reader.BaseStream.Position += dataReserve;
                byte[] data = reader.ReadBytes(packed);
                if (compression == 0)
                {
                    output.Write(data, 0, data.Length);
                    continue;
                }
                // An MSZIP block is "CK" and deflate data that may refer back to the folder's last 32 KB:
                // a stored deflate block of those bytes put before it gives DeflateStream that history.
                int history = (int)Math.Min(output.Length, 32768);
                var input = new MemoryStream();
                input.Write(new byte[] { 0, (byte)history, (byte)(history >> 8), (byte)~history, (byte)(~history >> 8) }, 0, 5);
                input.Write(output.GetBuffer(), (int)output.Length - history, history);
                input.Write(data, 2, data.Length - 2);
                input.Position = 0;
                var block = new byte[history + unpacked];
                using (var inflater = new DeflateStream(input, CompressionMode.Decompress))
                {
                    int read = 0, n;
                    while (read < block.Length && (n = inflater.Read(block, read, block.Length - read)) > 0)
                    {
                        read += n;
                    }
                }
                output.Write(block, history, unpacked);
            }
            return output.ToArray();
        }
    }
}
