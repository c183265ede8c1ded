/*
 * Extends SharedMemory so the creating process can grow the block and processes that opened it
 * follow along. Each instance pairs the data block with a 512-byte notice block whose name is
 * derived from the data block's name, and the creator writes "Memory_Changed:<size>" there when it
 * sets or grows the size. A creator's CopyFrom grows the block when asked to write more than fits.
 * An opener checks the notice before each ReadTo or Size read and reopens its view when the
 * announced size is larger; an opener's oversized write throws instead.
 */
using System;
using System.Text;
using Jalvimex.Net;

internal class ResizableSharedMemory : Jalvimex.Net.SharedMemory
{
   /// <summary>
   /// True after Create and false after Open; it decides whether CopyFrom may grow the block and
   /// whether reads consult the notice.
   /// </summary>
   private bool isCreated = false;
   private Jalvimex.Net.SharedMemory noticeMemory;
   private string noticeName;
   /// <summary>
   /// The Create arguments are kept so CheckReSize can recreate the block the same way at a larger
   /// size.
   /// </summary>
   private int lpSecurityAttributesSM;
   private ProtectionTypes protectionTypesSM;
   private SectionTypes sectionTypesSM;
   private AccessTypes accessSM;
   /// <summary>
   /// Saved by Open together with accessSM and reused when the view is reopened larger.
   /// </summary>
   private int offset;

   /// <summary>
   /// For an opener, reading Size may first reopen the view, so the value can change between reads.
   /// </summary>
   public override int Size
   {
      get
      {
         CheckReSizeForOpen();
         return base.Size;
      }
   }

   public ResizableSharedMemory() : base()
   {
   }

   public ResizableSharedMemory(int size, string name) : this(size, name, ProtectionTypes.PageReadWrite, SectionTypes.SecCommit, AccessTypes.Full)
   {
   }

   /// <summary>
   /// The base constructor calls Create, which dispatches to the override below, so the notice
   /// block is set up before this constructor body runs.
   /// </summary>
   public ResizableSharedMemory(int size, string name, ProtectionTypes protection, SectionTypes section, AccessTypes access) : base(size, name, protection, section, access)
   {
   }

   public override void Dispose()
   {
      // The side block exists only after a Create or Open.
      noticeMemory?.Dispose();
      base.Dispose();
   }

   public override void Open(int Size, string Name, int Offset, AccessTypes Access)
   {
      isCreated = false;
      // The notice block is made once per instance and kept across later reopenings. Opening it
      // fails when the creator's notice file does not exist.
      if (noticeMemory == null)
      {
         noticeMemory = new Jalvimex.Net.SharedMemory();

         noticeName = GetSafeName(Name);
         noticeMemory.Open(512, noticeName, 0, AccessTypes.Full);
      }
      offset = Offset;
      accessSM = Access;
      base.Open(Size, Name, Offset, Access);
   }

   public virtual void Open(string Name)
   {
      Open(Name, 0, AccessTypes.Read);
   }

   public virtual void Open(string Name, AccessTypes Access)
   {
      Open(Name, 0, Access);
   }

   public virtual void Open(string Name, int Offset)
   {
      Open(Name, Offset, AccessTypes.Read);
   }

   public virtual void Open(string Name, int Offset, AccessTypes Access)
   {
      Open(Name, Offset, Access, noticeName);
   }

   public virtual void Open(string Name, string noticeName)
   {
      Open(Name, 0, AccessTypes.Read, noticeName);
   }

   public virtual void Open(string Name, AccessTypes Access, string noticeName)
   {
      Open(Name, 0, Access, noticeName);
   }

   public virtual void Open(string Name, int Offset, string noticeName)
   {
      Open(Name, Offset, AccessTypes.Read, noticeName);
   }

   public virtual void Open(string Name, int Offset, AccessTypes Access, string noticeName)
   {
      // Size 0 is passed through to the base Open. The noticeName argument is not forwarded in this
      // chain.
      Open(0, Name, Offset, Access, noticeName);
   }

   public virtual void Open(int Size, string Name, int Offset, AccessTypes Access, string noticeName)
   {
      Open(Size, Name, Offset, Access);
   }

   public override void Create(int Size, string Name, int lpSecurityAttributes, ProtectionTypes Protection, SectionTypes Section, AccessTypes Access)
   {
      isCreated = true;
      // Only the first Create makes the notice block and announces the starting size; later
      // Creates triggered by growth have already announced through DoReSize.
      if (noticeMemory == null)
      {
         noticeMemory = new Jalvimex.Net.SharedMemory();

         noticeName = GetSafeName(Name);
         noticeMemory.Create(512, noticeName, ProtectionTypes.PageReadWrite, SectionTypes.SecCommit, AccessTypes.Full);
         DoReSize(Size);
      }
      lpSecurityAttributesSM = lpSecurityAttributes;
      protectionTypesSM = Protection;
      sectionTypesSM = Section;
      accessSM = Access;
      // Base Create only extends the file when it is shorter, so bytes already written survive
      // growth.
      base.Create(Size, Name, lpSecurityAttributes, Protection, Section, Access);
   }

   public void CreateWithName(int Size, string Name, int lpSecurityAttributes, ProtectionTypes Protection, SectionTypes Section, AccessTypes Access, string noticeName)
   {
      this.noticeName = noticeName;
      Create(Size, Name, lpSecurityAttributes, Protection, Section, Access);
   }

   /// <summary>
   /// length is compared with Size because the base always writes at offset 0. The base
   /// CopyFrom(string) never asks for more than Size bytes, so only byte-array writes grow the
   /// block.
   /// </summary>
   public override void CopyFrom(byte[] source, int startIndex, int length)
   {
      CheckReSize(length);
      base.CopyFrom(source, startIndex, length);
   }

   /// <summary>
   /// For example, a creator holding 100 bytes that is asked to write 150 announces 150, recreates
   /// the block at 150 and then writes, while an opener throws.
   /// </summary>
   private void CheckReSize(int Size)
   {
      if (Size > this.Size)
      {
         if (!isCreated)
         {
            throw new ApplicationException("Checksum, Cannot Resize From:" + this.Size + "  to " + Size);
         }
         else
         {
            DoReSize(Size);
            Create(Size, Name, lpSecurityAttributesSM, protectionTypesSM, sectionTypesSM, accessSM);
         }
      }
   }

   private void DoReSize(int Size)
   {
      // The text is UTF-16 with a closing zero, so "Memory_Changed:4096" takes 40 bytes, well
      // inside the 512-byte notice block.
      noticeMemory.CopyFrom("Memory_Changed:" + Size);
   }

   public override void ReadTo(byte[] destination, int startIndex, int length)
   {
      CheckReSizeForOpen();
      base.ReadTo(destination, startIndex, length);
   }

   private void CheckReSizeForOpen()
   {
      if (isCreated)
      {
         return;
      }

      var announcedSize = CheckReSize();
      // Compares against the size field rather than the Size property, because that property calls
      // back into this method.
      if (this.size < announcedSize)
      {
         // Reopens through the Open override, which keeps the existing notice block and remaps
         // announcedSize bytes from the saved offset.
         Open(announcedSize, Name, offset, accessSM);
      }
   }

   private void CheckReSize(out int announcedSize)
   {
      announcedSize = CheckReSize();
   }

   /// <summary>
   /// Returns the announced size, or 0 when the notice does not read exactly
   /// "Memory_Changed:&lt;number&gt;", so other text never triggers a reopen. A non-numeric number
   /// makes int.Parse throw.
   /// </summary>
   private int CheckReSize()
   {
      string data = noticeMemory.ReadToString();
      string[] tok = data.Split(':');
      if (tok.Length == 2)
      {
         if (tok[0] == "Memory_Changed")
         {
            return int.Parse(tok[1]);
         }
      }

      return 0;
   }

   /// <summary>
   /// Appends the decimal values of the first five UTF-16 bytes of Name, zero-padded when Name is
   /// shorter, to Name itself. For example, "ab" has bytes 97,0,98,0 and becomes "ab9709800", so
   /// creator and opener derive the same notice name.
   /// </summary>
   private static string GetSafeName(string Name)
   {
      byte[] firstBytes = new byte[5];
      byte[] nameBytes = Encoding.Unicode.GetBytes(Name);

      Array.Copy(nameBytes, 0, firstBytes, 0, nameBytes.Length >= firstBytes.Length ? firstBytes.Length : nameBytes.Length);

      for (int x = 0; x < firstBytes.Length; x++)
      {
         Name += firstBytes[x];
      }

      return Name;
   }
}
