using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace Jalvimex.Net
{
    /// <summary>
    /// Named shared memory: a block of bytes that every process opening the same name sees.
    /// The block is a memory-mapped file named after it in the temporary folder, so it can be
    /// created again at a larger size while others still have it open, and they can reopen it at
    /// that size.
    /// </summary>
    public class SharedMemory : IDisposable
    {
        /// <summary>Size of the mapped view in bytes.</summary>
        protected int size;
        private string name;
        private bool created;
        private FileStream stream;
        private MemoryMappedFile file;
        private MemoryMappedViewAccessor view;

        public SharedMemory()
        {
        }

        public SharedMemory(int size, string name, ProtectionTypes protection, SectionTypes section, AccessTypes access)
        {
            Create(size, name, protection, section, access);
        }

        public virtual int Size
        {
            get { return size; }
        }

        public string Name
        {
            get { return name; }
        }

        public void Create(int Size, string Name, ProtectionTypes Protection, SectionTypes Section, AccessTypes Access)
        {
            Create(Size, Name, 0, Protection, Section, Access);
        }

        /// <summary>
        /// Creates the block, or opens it when it exists, and makes it at least Size bytes long.
        /// A second Create on the same instance closes the old view first. Security attributes,
        /// protection and section kind have no counterpart in a mapped file and are not used.
        /// </summary>
        public virtual void Create(int Size, string Name, int lpSecurityAttributes, ProtectionTypes Protection, SectionTypes Section, AccessTypes Access)
        {
            Close();
            stream = new FileStream(GetPath(Name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            if (stream.Length < Size)
                stream.SetLength(Size);
            Map(Size, Name, 0, Access);
            created = true;
        }

        /// <summary>
        /// Opens an existing block. Size 0 maps it from Offset to its end.
        /// </summary>
        public virtual void Open(int Size, string Name, int Offset, AccessTypes Access)
        {
            Close();
            FileAccess fileAccess = Access == AccessTypes.Read ? FileAccess.Read : FileAccess.ReadWrite;
            stream = new FileStream(GetPath(Name), FileMode.Open, fileAccess, FileShare.ReadWrite | FileShare.Delete);
            Map(Size == 0 ? (int)stream.Length - Offset : Size, Name, Offset, Access);
        }

        /// <summary>
        /// Copies length bytes of source, from startIndex on, to the start of the block.
        /// </summary>
        public virtual void CopyFrom(byte[] source, int startIndex, int length)
        {
            view.WriteArray(0, source, startIndex, length);
        }

        /// <summary>
        /// Writes text to the block as UTF-16, ended by a zero character when there is room.
        /// </summary>
        public void CopyFrom(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text + "\0");
            CopyFrom(bytes, 0, Math.Min(bytes.Length, Size));
        }

        /// <summary>
        /// Copies length bytes from the start of the block into destination at startIndex.
        /// </summary>
        public virtual void ReadTo(byte[] destination, int startIndex, int length)
        {
            view.ReadArray(0, destination, startIndex, length);
        }

        /// <summary>
        /// Reads the text that CopyFrom(string) wrote: UTF-16 up to the first zero character.
        /// </summary>
        public string ReadToString()
        {
            byte[] bytes = new byte[Size];
            ReadTo(bytes, 0, bytes.Length);
            string text = Encoding.Unicode.GetString(bytes);
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>
        /// Closes the view; the creator also removes the block's name, so it cannot be opened
        /// again (views that are still open keep working).
        /// </summary>
        public virtual void Dispose()
        {
            Close();
            if (created)
            {
                File.Delete(GetPath(name));
                created = false;
            }
        }

        private void Map(int Size, string Name, int Offset, AccessTypes Access)
        {
            MemoryMappedFileAccess access = Access == AccessTypes.Read ? MemoryMappedFileAccess.Read
                : Access == AccessTypes.Copy ? MemoryMappedFileAccess.CopyOnWrite : MemoryMappedFileAccess.ReadWrite;
            file = MemoryMappedFile.CreateFromFile(stream, null, 0, access == MemoryMappedFileAccess.Read ? access : MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, true);
            view = file.CreateViewAccessor(Offset, Size, access);
            size = Size;
            name = Name;
        }

        private void Close()
        {
            if (view != null) view.Dispose();
            if (file != null) file.Dispose();
            if (stream != null) stream.Dispose();
            view = null;
            file = null;
            stream = null;
        }

        private static string GetPath(string name)
        {
            return Path.Combine(Path.GetTempPath(), name);
        }
    }
}
