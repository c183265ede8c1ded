/*
 * Reads command names and help text from the SQLite file cmd.data to feed the editor's
 * autocomplete popup. OpenConnection opens a new connection for each query, and the caller
 * disposes it. GetStringPopupList builds CmdItem entries from a substring search. Each CmdItem
 * fetches its tooltip through GetCmdHelp whenever the text is read, so every tooltip read costs
 * one database query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using FastColoredTextBoxNS;
using System.Runtime.CompilerServices;
using Jalvimex.Net;

namespace Jalvimex.LispEdit
{
    public static class Sql
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SQLiteConnection OpenConnection()
        {
            string path;
            path = Jalvimex.Net.PathHelp.GetMePath("cmd.data");
            SQLiteConnection connection;
            connection = new SQLiteConnection(new SQLiteConnectionStringBuilder
            {
                DataSource=path
            }.ToString());
            connection.Open();
            return connection;
        }
        /// <summary>
        /// Returns the help of the first row whose Name equals key, or null when no row matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCmdHelp(string key)
        {
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteCommand command= connection.CreateCommand())
                {
                    command.CommandText = "SELECT help FROM cmds WHERE Name=@key";
                    command.Parameters.Add(new SQLiteParameter("@key", key));
                    using (SQLiteDataReader reader= command.ExecuteReader())
                    if (reader .HasRows)
                    {
                        reader.Read();
                        return reader["help"].ToString();
                    }
                }
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<AutocompleteItem> GetStringPopupList(string key)
        {
            // A type of -1 leaves out the type filter, so all command types are searched.
            return GetStringPopupList(key, -1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<AutocompleteItem> GetStringPopupList(string key, long type)
        {
            List<AutocompleteItem> items = new List<AutocompleteItem>();
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    // SQLite LIKE ignores ASCII case, and @len<LENGTH(Name) drops names no longer
                    // than key, so an exact match is never offered. For key "car", "mapcar"
                    // qualifies but "car" does not.
                    command.CommandText = @"SELECT Name,tid FROM cmds WHERE Name LIKE @key AND @len<LENGTH(Name)";
                    command.Parameters.Add(new SQLiteParameter("@key", "%" + key + "%"));
                    command.Parameters.Add(new SQLiteParameter("@len", key.Length));
                    if (type >= 0)
                    {
                        command.CommandText += " AND type=@type";
                        command.Parameters.Add(new SQLiteParameter("@type", type));
                    }
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        CmdItem item = new CmdItem((string)reader["Name"]);
                        // A tid of 0 picks image 4, and any other value picks image 3 from the
                        // popup's image list.
                        if ((long)reader["tid"] == 0)
                            item.ImageIndex = 4;
                        else item.ImageIndex = 3;
                        items.Add(item);
                    }
                }
            }
            key = key.ToLower();
            // Names that start with key sort first, because true ranks above false in descending
            // order, and shorter names follow. For key "car", "cart" comes before "mapcar". The
            // ordering runs lazily over the list that is already filled.
            return items.OrderByDescending(a => a.Text.ToLower().StartsWith(key)).ThenBy(a => a.Text.Length);
        }
    }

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
            // Every item reports itself as visible and selected, so the popup shows each row the
            // query returned without filtering by the typed fragment.
            return CompareResult.VisibleAndSelected;
        }
    }
}
