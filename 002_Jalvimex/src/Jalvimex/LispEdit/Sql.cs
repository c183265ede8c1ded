using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using FastColoredTextBoxNS;
using System.Runtime.CompilerServices;
using Jalvimex.Net;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Each query opens and closes its own connection to the command database file "cmd.data".
    /// </summary>
    public static class Sql
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SQLiteConnection OpenConnection()
        {
            string path_;
            path_ = Jalvimex.Net.PathHelp.GetMePath("cmd.data");
            SQLiteConnection sQLiteConnection_;
            // The connection is returned already open; the caller owns it and must dispose it.
            sQLiteConnection_ = new SQLiteConnection(new SQLiteConnectionStringBuilder
            {
                DataSource=path_
            }.ToString());
            sQLiteConnection_.Open();
            return sQLiteConnection_;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCmdHelp(string key)
        {
            using (SQLiteConnection sQLiteConnection_ = OpenConnection())
            {
                using (SQLiteCommand sQLiteCommand_= sQLiteConnection_.CreateCommand())
                {
                    sQLiteCommand_.CommandText = "SELECT help FROM cmds WHERE Name=@key";
                    sQLiteCommand_.Parameters.Add(new SQLiteParameter("@key", key));
                    // Only the first matching row is read; null means no command has this exact
                    // name.
                    using (SQLiteDataReader sQLiteDataReader_= sQLiteCommand_.ExecuteReader())
                    if (sQLiteDataReader_ .HasRows)
                    {
                        sQLiteDataReader_.Read();
                        String str_ = sQLiteDataReader_["help"].ToString();
                        return str_ ;
                    }
                }
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<AutocompleteItem> GetStringPopupList(string key)
        {
            return GetStringPopupList(key, -1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<AutocompleteItem> GetStringPopupList(string key, long type)
        {
            List<AutocompleteItem> items_ = new List<AutocompleteItem>();
            using (SQLiteConnection sQLiteConnection_ = OpenConnection())
            {
                using (SQLiteCommand sQLiteCommand_ = sQLiteConnection_.CreateCommand())
                {
                    // The key may appear anywhere in the name, but the name must be longer than
                    // the key, so an exact match is never offered: key "arc" yields "arcs" but not
                    // "arc".
                    sQLiteCommand_.CommandText = @"SELECT Name,tid FROM cmds WHERE Name LIKE @key AND @len<LENGTH(Name)";
                    sQLiteCommand_.Parameters.Add(new SQLiteParameter("@key", "%" + key + "%"));
                    sQLiteCommand_.Parameters.Add(new SQLiteParameter("@len", key.Length));
                    if (type >= 0)
                    {
                        sQLiteCommand_.CommandText += " AND type=@type";
                        sQLiteCommand_.Parameters.Add(new SQLiteParameter("@type", type));
                    }
                    // All rows are copied into the list before the connection closes, so the
                    // deferred sort below never touches the database.
                    using (SQLiteDataReader sQLiteDataReader_ = sQLiteCommand_.ExecuteReader())
                    while (sQLiteDataReader_.Read())
                    {
                        CmdItem cmdItem_ = new CmdItem((string)sQLiteDataReader_["Name"]);
                        // The cast requires tid to be a non-null integer. Rows with tid 0 get icon
                        // 4, all others get icon 3.
                        if ((long)sQLiteDataReader_["tid"] == 0)
                            cmdItem_.ImageIndex = 4;
                        else cmdItem_.ImageIndex = 3;
                        items_.Add(cmdItem_);
                    }
                }
            }
            key = key.ToLower();
            // Case-insensitive order: names starting with the key come first, then shorter names.
            // For key "ar", "arc" and "array" come before "car".
            return items_.OrderByDescending(a => a.Text.ToLower().StartsWith(key)).ThenBy(a => a.Text.Length);
        }
    }

    /// <summary>
    /// Autocomplete entry whose tooltip is read from the database each time it is requested; the
    /// tooltip cannot be set.
    /// </summary>
    public class CmdItem : AutocompleteItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CmdItem(string cmd)
        {
             Text = cmd;
        }

        public override string ToolTipText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Sql.GetCmdHelp(Text);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                throw new NotSupportedException();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompareResult Compare(string fragmentText)
        {
            // The query has already filtered the list, so every item stays visible whatever the
            // typed fragment.
            return CompareResult.VisibleAndSelected;
        }
    }
}
