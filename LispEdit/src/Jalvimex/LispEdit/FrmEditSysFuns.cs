/*
 * A Windows Forms window lists the stored system functions in a read-only grid and can replace
 * them with a set downloaded from a web service. LoadFunctions binds the grid through a data
 * adapter on the form's own connection, and the download handler writes the rows in one
 * transaction and then rebinds the grid. LoadSysLib is static and reads the same query on a fresh
 * connection, building case-insensitive function and style tables that it publishes to
 * LispParser.FunsList and Read.AllPublicUsers. Closing the form disposes the connection and, after
 * a download, calls LoadSysLib again so the parser sees the new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.ServiceModel;
using System.Web;
using System.Windows.Forms;
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    public class FrmEditSysFuns : Form
    {
        /// <summary>
        /// WCF contract for the remote service; only the first table of the returned DataSet is
        /// read by the download handler.
        /// </summary>
        [ServiceContract]
        public interface INetService
        {
            [OperationContract]
            DataSet GetFunctions();
        }

        private Label label1;

        private Button buttonDown;

        private IContainer components;

        private DataGridView dataGridView1;

        private Button buttonNo;

        /// <summary>
        /// Opened in the constructor and disposed when the form closes; the adapter and the
        /// download transaction both run on it.
        /// </summary>
        private SQLiteConnection connection;

        private SQLiteDataAdapter adapter;

        private DataTable functionsTable;

        /// <summary>
        /// Set only after a download has been written and committed, so closing the form reloads
        /// the library only when rows changed.
        /// </summary>
        private bool functionsUpdated;

        public FrmEditSysFuns()
        {
            InitializeComponent();
            connection = Sql.OpenConnection();
            LoadFunctions();
            dataGridView1.ReadOnly = true;
        }

        private void LoadFunctions()
        {
            // The adapter and its table are replaced on every call, so a caller must dispose the
            // previous pair first, as the download handler does.
            adapter = new SQLiteDataAdapter(StringResources.Strings.Get(5374), connection);
            SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
            adapter.InsertCommand = builder.GetInsertCommand();
            adapter.UpdateCommand = builder.GetUpdateCommand();
            adapter.DeleteCommand = builder.GetDeleteCommand();
            functionsTable = new DataTable();
            adapter.Fill(functionsTable);
            dataGridView1.DataSource = functionsTable;
            dataGridView1.Columns[StringResources.Strings.Get(5424)].Visible = false;
            dataGridView1.Columns[StringResources.Strings.Get(5444)].Visible = false;
        }

        public static void LoadSysLib()
        {
            // Keys ignore case, and a later row with the same name overwrites an earlier one, so
            // the last row read wins.
            Dictionary<string, Function> functions = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
            using (SQLiteConnection connection = Sql.OpenConnection())
            {
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = StringResources.Strings.Get(5374);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        Function function = new Function(reader[StringResources.Strings.Get(5452)].ToString(), new Place(-1, -1));
                        function.Name = reader[StringResources.Strings.Get(5462)].ToString();
                        // SQLite returns integers as a boxed long, which must be unboxed as long
                        // before it can be narrowed to byte and cast to the enum.
                        function.style = (TextStyleIndex)(byte)(long)reader[StringResources.Strings.Get(5474)];
                        function.Description = reader[StringResources.Strings.Get(5488)].ToString();
                        // Descriptions are capped, so a 250-character text keeps its first 200
                        // characters plus the resource suffix, and the formatted extra field is
                        // then appended.
                        if (function.Description.Length > 200)
                        {
                            function.Description = function.Description.Substring(0, 200) + StringResources.Strings.Get(5514);
                        }
                        function.Description += string.Format(StringResources.Strings.Get(5524), reader[StringResources.Strings.Get(5544)].ToString());
                        function.Example = reader[StringResources.Strings.Get(5562)].ToString();
                        function.MaxArgConut = Convert.ToInt32(reader[StringResources.Strings.Get(5578)]);
                        function.MinArgConut = Convert.ToInt32(reader[StringResources.Strings.Get(5594)]);
                        functions[function.Name] = function;
                    }
                }
            }
            // An empty result leaves any previously published tables in place.
            if (functions.Count > 0)
            {
                Dictionary<string, TextStyleIndex> styles = new Dictionary<string, TextStyleIndex>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, Function> item in functions)
                {
                    styles[item.Key] = item.Value.style;
                }
                // Add throws if this key already appears among the function names, unlike the
                // indexer assignments above.
                styles.Add(StringResources.Strings.Get(5610), TextStyleIndex.HIGHLIGHT2);
                LispParser.FunsList[StringResources.Strings.Get(5618)] = styles;
                // The lock serializes this write with any other code that locks the same
                // dictionary.
                lock (Read.AllPublicUsers) Read.AllPublicUsers[StringResources.Strings.Get(5618)] = functions;
            }
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmEditSysFuns_FormClosed(object sender, FormClosedEventArgs e)
        {
            functionsTable.Dispose();
            adapter.Dispose();
            connection.Dispose();
            // LoadSysLib opens its own connection, so disposing this form's connection first does
            // not affect it.
            if (functionsUpdated)
            {
                LoadSysLib();
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MainForm.ShowMessage(StringResources.Strings.Get(5624));
            EndpointAddress remoteAddress;
            BasicHttpBinding binding;
            INetService netService;
            DataSet functions;
            // Only the network call is guarded; on failure a message is shown and the database is
            // left untouched.
            try
            {
                remoteAddress = new EndpointAddress(StringResources.Strings.Get(5662));
                binding = new BasicHttpBinding
                {
                    MaxReceivedMessageSize = 3000000L
                };
                using (ChannelFactory<INetService> channelFactory = new ChannelFactory<INetService>(binding, remoteAddress))
                {
                    netService = channelFactory.CreateChannel();
                    functions = netService.GetFunctions();
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowMessage(StringResources.Strings.Get(5738) + ex.Message);
                return;
            }
            int count = 0;
            // All writes share one transaction; if any command throws before Commit, disposing the
            // transaction rolls the writes back.
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = StringResources.Strings.Get(5754);
                command.ExecuteNonQuery();
                foreach (DataRow item in functions.Tables[0].Select())
                {
                    // A new command is created for each row so parameters from the previous row
                    // are not carried over.
                    command.Dispose();
                    command = connection.CreateCommand();
                    command.CommandText = StringResources.Strings.Get(5926);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6258), item[StringResources.Strings.Get(5462)]);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6272), item[StringResources.Strings.Get(5562)]);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6290), item[StringResources.Strings.Get(5488)]);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6318), item[StringResources.Strings.Get(5474)]);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6334), item[StringResources.Strings.Get(5544)]);
                    // The timestamp is stored as its Ticks value, a long, rather than as a
                    // DateTime.
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6354), ((DateTime)item[StringResources.Strings.Get(5424)]).Ticks);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6376), item[StringResources.Strings.Get(5594)]);
                    command.Parameters.AddWithValue(StringResources.Strings.Get(6394), item[StringResources.Strings.Get(5578)]);
                    // count adds the rows each insert reports, and the total is shown to the user
                    // below.
                    count += command.ExecuteNonQuery();
                }
                command.Dispose();
                transaction.Commit();
            }
            // The grid is rebound from the database so it shows the new rows; the adapter and
            // table from the previous load are disposed first.
            functionsTable.Dispose();
            adapter.Dispose();
            LoadFunctions();
            MainForm.ShowMessage(count.ToString() + StringResources.Strings.Get(6412));
            functionsUpdated = true;
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row was clicked, which has no function name.
            if (e.RowIndex < 0)
            {
                return;
            }
            string value = dataGridView1[StringResources.Strings.Get(5462), e.RowIndex].Value.ToString();
            // The name is URL-encoded before it is appended to the resource prefix and passed to
            // Process.Start.
            value = HttpUtility.UrlEncode(value);
            Process.Start(StringResources.Strings.Get(6436) + value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is anchored on all sides so it resizes with the form, while the buttons stay
        /// pinned to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmEditSysFuns));
            label1 = new Label();
            buttonDown = new Button();
            dataGridView1 = new DataGridView();
            buttonNo = new Button();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Font = new Font(StringResources.Strings.Get(6510), 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            label1.ForeColor = Color.Red;
            label1.ImageAlign = ContentAlignment.MiddleLeft;
            label1.Location = new Point(12, -1);
            label1.Name = StringResources.Strings.Get(692);
            label1.Size = new Size(366, 42);
            label1.TabIndex = 1;
            label1.Text = StringResources.Strings.Get(6522);
            buttonDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonDown.Location = new Point(12, 409);
            buttonDown.Name = StringResources.Strings.Get(6620);
            buttonDown.Size = new Size(84, 23);
            buttonDown.TabIndex = 3;
            buttonDown.Text = StringResources.Strings.Get(6644);
            buttonDown.UseVisualStyleBackColor = true;
            buttonDown.Click += new EventHandler(buttonDown_Click);
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Location = new Point(12, 44);
            dataGridView1.Name = StringResources.Strings.Get(6658);
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.Size = new Size(526, 354);
            dataGridView1.TabIndex = 0;
            dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView1_CellDoubleClick);
            buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonNo.Location = new Point(463, 409);
            buttonNo.Name = StringResources.Strings.Get(6688);
            buttonNo.Size = new Size(75, 23);
            buttonNo.TabIndex = 2;
            buttonNo.Text = StringResources.Strings.Get(6708);
            buttonNo.UseVisualStyleBackColor = true;
            buttonNo.Click += new EventHandler(buttonNo_Click);
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(550, 444);
            Controls.Add(buttonDown);
            Controls.Add(buttonNo);
            Controls.Add(label1);
            Controls.Add(dataGridView1);
            Icon = (Icon)resources.GetObject(StringResources.Strings.Get(6716));
            Name = StringResources.Strings.Get(6740);
            Text = StringResources.Strings.Get(6772);
            FormClosed += new FormClosedEventHandler(FrmEditSysFuns_FormClosed);
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
