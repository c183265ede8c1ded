// Stands in for the hidden-string table StringTable.StringTable (outside code). It holds no
// strings and decodes nothing: each call returns its number as decimal text.
namespace StringTable
{
    public static class StringTable
    {
        public static string x18ZyIKtY(int id)
        {
            return id.ToString();
        }
    }
}
