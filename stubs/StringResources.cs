// Stands in for the hidden-string table StringResources.Strings (outside code). It holds no
// strings and decodes nothing: each call returns its number as decimal text.
namespace StringResources
{
    public static class Strings
    {
        public static string Get(int id)
        {
            return id.ToString();
        }

        public static string x18ZyIKtY(int id)
        {
            return id.ToString();
        }
    }
}
