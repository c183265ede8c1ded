using System;
using System.Diagnostics;
using System.Linq;
using FastColoredTextBoxNS;
using Jalvimex;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using Xunit;

namespace LispEdit.Tests
{
    // The project's own helpers outside the editor control, the grammar and the main window.
    public class OwnCodeTests
    {
        [Fact]
        public void PinYinConvertsCharacters()
        {
            Assert.Equal("ZhongWen", HZ2PinYin.Convert("中文"));
            // First and last level-1 characters, and u-umlaut.
            Assert.Equal("AZuoLv", HZ2PinYin.Convert("啊座驴"));
        }

        [Fact]
        public void PinYinLeavesOtherTextAsItIs()
        {
            // 鑫 is a level-2 character (ordered by radical, not by pinyin).
            Assert.Equal("(setq ChangDu 1) ;鑫 x", HZ2PinYin.Convert("(setq 长度 1) ;鑫 x"));
        }

        [Fact]
        public void BinSearchFindsTheIndexOrANegativeNumber()
        {
            int[] list = { 1, 3, 5, 7 };
            Other.IComparable<int, int> compare = (item, value) => item.CompareTo(value);
            Assert.Equal(2, Other.BinSearch(list, 5, compare));
            Assert.Equal(~2, Other.BinSearch(list, 4, compare));
            Assert.Equal(~4, Other.BinSearch(list, 9, compare));
        }

        [Fact]
        public void RepeatRunPollsUntilTrueOrTimeout()
        {
            int calls = 0;
            Assert.True(Other.RepeatRun(10, 5000, () => ++calls == 3));
            Assert.Equal(3, calls);
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(Other.RepeatRun(20, 200, () => false));
            Assert.InRange(watch.ElapsedMilliseconds, 200, 3000);
        }

        [Fact]
        public void ResizableSharedMemoryReaderFollowsTheWriter()
        {
            string name = "LispEditTest" + Guid.NewGuid().ToString("N");
            Type type = typeof(SharedMemory).Assembly.GetType("ResizableSharedMemory");
            SharedMemory writer = (SharedMemory)Activator.CreateInstance(type, 16, name);
            SharedMemory reader = (SharedMemory)Activator.CreateInstance(type);
            try
            {
                byte[] small = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
                writer.CopyFrom(small, 0, small.Length);
                reader.Open(0, name, 0, AccessTypes.Read);
                byte[] read = new byte[16];
                reader.ReadTo(read, 0, read.Length);
                Assert.Equal(small, read);

                // Longer than the block: the writer grows it, the reader reopens at the new size.
                byte[] large = Enumerable.Range(0, 10000).Select(i => (byte)(i % 251)).ToArray();
                writer.CopyFrom(large, 0, large.Length);
                Assert.Equal(10000, reader.Size);
                read = new byte[large.Length];
                reader.ReadTo(read, 0, read.Length);
                Assert.Equal(large, read);
                // A reader may not grow the block.
                Assert.Throws<ApplicationException>(() => reader.CopyFrom(new byte[20000], 0, 20000));
            }
            finally
            {
                reader.Dispose();
                writer.Dispose();
            }
            // One that was never created or opened disposes too.
            ((SharedMemory)Activator.CreateInstance(type)).Dispose();
        }

        [Fact]
        public void ReadRecordsDefunAndSetq()
        {
            Read read = new Read("own.lsp", new[] { "(defun f (a b / c)", "  (setq d 1))", "(SETQ g 2)" });
            read.ReadToEnd();
            Assert.Empty(read.Errors);
            Function f = read.DocPublicUsers["f"];
            Assert.Equal(TextStyleIndex.WORD2, f.style);
            Assert.Equal(2, f.MinArgConut);
            Assert.Equal(2, f.MaxArgConut);
            Function g = read.DocPublicUsers["g"];
            Assert.Equal(TextStyleIndex.WORD1, g.style);
            Assert.Equal("(setq g 2)", g.Example);
            Assert.Equal(TextStyleIndex.WORD2, read.DocPrivateUsers["d"].style);
            // FindBlock searches the children with Other.BinSearch: the place at "1" lies in the
            // inner setq, on no child of it.
            Tree<LispNode> block = DocLisp.FindBlock(new Place(10, 1), read.Root);
            Assert.IsType<LispNodeSetq>(block[0].Data);
        }
    }
}
