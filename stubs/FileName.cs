// Stands in for the hidden-string table Jalvimex.Net.Base.SRV.FileName (outside code). It holds
// no strings and decodes nothing: each call returns its number as decimal text.
namespace Jalvimex.Net.Base.SRV
{
    public static class FileName
    {
        public static string GetHeDesEnString(int id)
        {
            return id.ToString();
        }
    }
}
