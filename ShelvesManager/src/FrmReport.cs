/*
 * Loads stock lists from an HTTP API into a grid, where the user can enter restock quantities,
 * remove rows, and then print, export or post the result. Each query button fetches a list of
 * WarningReport items. ListToDatatable turns that list into a DataTable with a decoded picture and
 * a RequireQty column set to zero, and FormatDgv binds and styles it. The Datasource property
 * holds the table last built and is shared state: edits flow back into it through
 * CellValueChanged, delete removes rows from it, and print, export and post read it. RequireQty
 * can only be typed into after Edit, and a new query replaces the table and returns the grid to
 * read-only row selection.
 */
using Accessories;
using Accessories.ZalvoZoApi;
using Models.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ShelvesManager
{
    public partial class FrmReport : Form
    {
        private HttpClient HttpClient { get; }
        private ApiSettings Settings { get; }
        public FrmReport(string ShopName)
        {
            InitializeComponent();
            Settings = new ApiSettings("");
            // Request paths are relative to Settings.Address. A request taking over five seconds
            // is cancelled and, like any HTTP or JSON failure, ends in the handler's catch.
            HttpClient = new HttpClient() { BaseAddress = new Uri(Settings.Address), Timeout = TimeSpan.FromSeconds(5) };
            this.ShopName = ShopName;
        }
        /// <summary>
        /// The table last built by a query, kept even when empty; print and post check its row
        /// count, so they return early after an empty reply.
        /// </summary>
        private DataTable Datasource { get; set; }
        /// <summary>
        /// Set once in the constructor and handed to the print work together with the table.
        /// </summary>
        public string ShopName { get; }
        private async void btn_BestSeller_Click(object sender, EventArgs e)
        {
            // GetFromJsonAsync throws on a non-success status, a timeout or unreadable JSON. The
            // try also covers building and formatting the table, so an error there shows the same
            // message.
            try
            { 
                var list = await HttpClient.GetFromJsonAsync<List<WarningReport>>("Sklads/BestSeller");
                // An empty reply clears the previous result; a null one leaves it unchanged.
                if (list != null)
                {
                    Datasource = ListToDatatable(list);
                    FormatDgv(Datasource);
                }
            }
            catch (Exception)
            {
                MessageBox.Show($"无法访问API：{Settings.Address}\r\n可能的原因：\r\n1 主收银台IP变更, \r\n2 您尚未启用API服务！", "API", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void btn_WarningReport_Click(object sender, EventArgs e)
        {
            try
            {
                var list = await HttpClient.GetFromJsonAsync<List<WarningReport>>("Sklads/Warning");
                if (list != null)
                {
                    Datasource = ListToDatatable(list);
                    FormatDgv(Datasource);
                }
            }
            catch (Exception)
            {
                MessageBox.Show($"无法访问API：{Settings.Address}\r\n可能的原因：\r\n1 主收银台IP变更, \r\n2 您尚未启用API服务！", "API", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void btn_Query_Click(object sender, EventArgs e)
        {
            try
            {
                // The spinner's value becomes the last path segment; with the designer default of
                // 2 the request is Sklads/Shelves/2.
                var list = await HttpClient.GetFromJsonAsync<List<WarningReport>>($"Sklads/Shelves/{numericUpDown1.Value}");
                if (list != null)
                {
                    Datasource = ListToDatatable(list);
                    FormatDgv(Datasource);
                }
            }
            catch (Exception)
            {
                MessageBox.Show($"无法访问API：{Settings.Address}\r\n可能的原因：\r\n1 主收银台IP变更, \r\n2 您尚未启用API服务！", "API", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void btn_negtiveReport_Click(object sender, EventArgs e)
        {
            try
            {
                var list = await HttpClient.GetFromJsonAsync<List<WarningReport>>($"Sklads/Negtive");
                if (list != null)
                {
                    Datasource = ListToDatatable(list);
                    FormatDgv(Datasource);
                }
            }
            catch (Exception)
            {
                MessageBox.Show($"无法访问API：{Settings.Address}\r\n可能的原因：\r\n1 主收银台IP变更, \r\n2 您尚未启用API服务！", "API", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void btn_Supplier_Click(object sender, EventArgs e)
        {
            // A blank keyword returns at once and leaves the current grid untouched.
            if (string.IsNullOrWhiteSpace(txt_SupplierName.Text))
                return;
            try
            {
                // The trimmed keyword, escaped, becomes the last path segment of the request. Blank
                // input never reaches here because of the check above.
                var list = await HttpClient.GetFromJsonAsync<List<WarningReport>>($"Sklads/Warehouse/" + Uri.EscapeDataString(txt_SupplierName.Text.Trim()));
                if (list != null)
                {
                    Datasource = ListToDatatable(list);
                    FormatDgv(Datasource);
                }
            }
            catch (Exception)
            {
                MessageBox.Show($"无法访问API：{Settings.Address}\r\n可能的原因：\r\n1 主收银台IP变更, \r\n2 您尚未启用API服务！", "API", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Column names are the keys FormatDgv and the post handler look up, so renaming one here
        /// means renaming it there too; Picture is the only Bitmap column, which CellPainting keys
        /// on.
        /// </summary>
        private DataTable ListToDatatable(List<WarningReport> list)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Picture", typeof(Bitmap));
            dt.Columns.Add("nazov", typeof(string));
            dt.Columns.Add("Cena", typeof(decimal));
            dt.Columns.Add("Barcode", typeof(string));
            dt.Columns.Add("Kod", typeof(string));

            dt.Columns.Add("Surplus", typeof(float));
            dt.Columns.Add("Shelves", typeof(float));
            dt.Columns.Add("Mnozstvo", typeof(float));
            dt.Columns.Add("Supplier", typeof(string));
            dt.Columns.Add("MoreSurplus", typeof(string));
            dt.Columns.Add("RequireQty", typeof(float));

            foreach (var item in list)
            {
                DataRow row = dt.NewRow();
                // A null or non-base64 string, or bytes that are not an image, throws here and
                // leaves the picture as DBNull, so one bad picture never drops its row.
                try
                {
                    byte[] bitmap = Convert.FromBase64String(item.Picture);
                    // The MemoryStream stays open because an image read with Image.FromStream
                    // needs its stream for as long as the image is used.
                    row["Picture"] = Image.FromStream(new MemoryStream(bitmap));
                }
                catch (Exception)
                {
                    row["Picture"] = DBNull.Value;
                }
                row["nazov"] = item.Nazov;
                row["Cena"] = item.Cena;
                row["Barcode"] = item.Barcode;
                row["Kod"] = item.Kod;
                row["Surplus"] = item.Surplus;
                row["Shelves"] = item.Shelves;
                row["Mnozstvo"] = item.Mnozstvo;
                row["Supplier"] = item.Supplier;
                row["MoreSurplus"] = item.MoreSurplus;
                // Restock quantity starts at zero for every row; the user sets it after Edit, and
                // the post handler sends it as the quantity.
                row["RequireQty"] = 0;
                dt.Rows.Add(row);
            }

            return dt;
        }
        private void dgv_Result_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have index -1 and are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            DataGridView dgv = sender as DataGridView;
            // Stretching fits each picture to the 150 by 150 cell that FormatDgv sets up, whatever
            // the picture's own size.
            if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType == typeof(Bitmap))
                (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewImageCell).ImageLayout = DataGridViewImageCellLayout.Stretch;
        }

        /// <summary>
        /// One 1×1 bitmap, created blank and so fully transparent, shared by every row without a
        /// picture.
        /// </summary>
        private static readonly Bitmap NoPicture = new Bitmap(1, 1);

        /// <summary>
        /// A row without a picture shows an empty cell, as the column's NullValue says; Mono's
        /// image cell cannot format DBNull itself and draws a broken-image sign for null.
        /// </summary>
        private void dgv_Result_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // DesiredType is Image only for an image cell's formatted value, so text columns
            // holding DBNull are not affected.
            if (e.Value == DBNull.Value && e.DesiredType == typeof(Image))
            {
                e.Value = NoPicture;
                e.FormattingApplied = true;
            }
        }

        private void FormatDgv(DataTable DataSource)
        {
            if (DataSource == null || DataSource.Rows.Count == 0)
            {
                this.dgv_Result.DataSource = null;
                return;
            }

            // Binding generates one grid column per table column, with the same name and in the
            // same order; the lookups below and CellValueChanged rely on this.
            this.dgv_Result.DataSource = DataSource;

            #region 网格视图的样式
            this.dgv_Result.Columns["Picture"].DefaultCellStyle.NullValue = null; //重要

            this.dgv_Result.AutoGenerateColumns = true;
            this.dgv_Result.AllowUserToAddRows = false;
            // Together with MultiSelect false from the designer, at most one whole row is
            // selected, which the delete handler relies on.
            this.dgv_Result.SelectionMode = DataGridViewSelectionMode.FullRowSelect;//不可多选的话，要设置这两个属性
            // Also undoes what Edit turned on, so each new query starts read-only.
            this.dgv_Result.ReadOnly = true;

            // In AutoSize mode the header height would be computed and the 30 below ignored.
            this.dgv_Result.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;//不设置该属性的话，你无法自定义列表头的样式
            this.dgv_Result.ColumnHeadersHeight = 30;

            this.dgv_Result.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Result.RowHeadersVisible = true;

            this.dgv_Result.AllowUserToAddRows = false;
            // N2 shows 12.5 as 12.50; N0 shows the float counts with no decimals and the current
            // culture's group separator. RequireQty keeps the default format.
            this.dgv_Result.Columns["Cena"].DefaultCellStyle.Format = "N2";
            this.dgv_Result.Columns["Surplus"].DefaultCellStyle.Format = "N0";
            this.dgv_Result.Columns["Shelves"].DefaultCellStyle.Format = "N0";
            this.dgv_Result.Columns["Mnozstvo"].DefaultCellStyle.Format = "N0";
            this.dgv_Result.Columns["nazov"].HeaderText = "品名";
            this.dgv_Result.Columns["Cena"].HeaderText = "单价";
            this.dgv_Result.Columns["Barcode"].HeaderText = "条码";
            this.dgv_Result.Columns["Kod"].HeaderText = "货号";
            this.dgv_Result.Columns["Surplus"].HeaderText = "总库存";
            this.dgv_Result.Columns["Shelves"].HeaderText = "上架数";
            this.dgv_Result.Columns["Mnozstvo"].HeaderText = "进货总量";
            this.dgv_Result.Columns["MoreSurplus"].HeaderText = "颜色尺寸";
            this.dgv_Result.Columns["Supplier"].HeaderText = "供应商";
            this.dgv_Result.Columns["Picture"].HeaderText = "图片";
            this.dgv_Result.Columns["RequireQty"].HeaderText = "补货数量";
            this.dgv_Result.Columns["Picture"].Width = 150;
            // With the 150 px column width, a picture row becomes 150 by 150; a row with DBNull
            // keeps the 23 px template height from the designer.
            foreach (DataGridViewRow row in this.dgv_Result.Rows)//重点..让图片的高度和行高一致,才能显示的一样大
            {
                if (row.Cells["Picture"].Value != DBNull.Value)
                {
                    row.Height = 150;
                }
            }
            #endregion
        }

        private void btn_ViewPicture_Click(object sender, EventArgs e)
        {
            // CurrentCell is null when nothing is bound.
            if (dgv_Result.CurrentCell == null) return;
            if (dgv_Result.CurrentCell.RowIndex < 0) return;
            if (dgv_Result.CurrentRow.Cells["Picture"].Value != DBNull.Value)
            {
                using var frm = new frm_ViewPhoto();
                // The dialog shows the same Image object that the table row holds.
                frm.pcb_Photo.Image = dgv_Result.CurrentRow.Cells["Picture"].Value as Image;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog();
            }
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            if (dgv_Result.Rows.Count == 0) return;
            // Switches from whole-row to single-cell selection so one cell can be made current and
            // edited; this lasts until the next query's FormatDgv restores row selection.
            this.dgv_Result.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgv_Result.ReadOnly = false;
            this.dgv_Result.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_Result.Columns["RequireQty"].ReadOnly = false;
            // Makes the first row's RequireQty cell current; with EditOnEnter, editing starts as
            // soon as the grid has focus.
            this.dgv_Result.CurrentCell = this.dgv_Result.Rows[0].Cells["RequireQty"];
            this.dgv_Result.Focus();
        }

        private void btn_DeleteOne_Click(object sender, EventArgs e)
        {
            if (dgv_Result.SelectedRows.Count == 0) return;
            // The bound DataRow is removed from Datasource itself, not just hidden, so print,
            // export and post no longer see it.
            Datasource.Rows.Remove(((DataRowView)dgv_Result.SelectedRows[0].DataBoundItem).Row);
        }

        private async void btn_PostToProofReading_Click(object sender, EventArgs e)
        {
            // Returns when no query has run or the last one was empty.
            if ((Datasource?.Rows.Count ?? 0) == 0) return;
            var dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Nazov", typeof(string));
            dt.Columns.Add("Cena", typeof(decimal));
            dt.Columns.Add("Barcode", typeof(string));
            dt.Columns.Add("Mnozstvo", typeof(float));
            dt.Columns.Add("Kod", typeof(string));
            dt.Columns.Add("Cena2", typeof(decimal));
            dt.Columns.Add("WarningAt", typeof(int));
            dt.Columns.Add("MoreSurplus", typeof(string));
            dt.Columns.Add("Element", typeof(string));
            foreach (DataRow item in Datasource.Rows)
            {
                var dr = dt.NewRow();
                // Ids are 1-based and consecutive: the first row sees zero rows added and gets 1,
                // the third gets 3.
                dr["Id"] = dt.Rows.Count + 1;
                dr["Nazov"] = item["Nazov"];
                dr["Cena"] = item["Cena"];
                dr["Cena2"] = 0;
                dr["Barcode"] = item["Barcode"];
                // The quantity sent is the restock amount the user entered, not the stock total
                // Mnozstvo; untouched rows send 0.
                dr["Mnozstvo"] = item["RequireQty"];
                dr["Kod"] = item["Kod"];
                dr["WarningAt"] = 0;
                dr["MoreSurplus"] = string.Empty;
                dr["Element"] = string.Empty;
                dt.Rows.Add(dr);
            }
            var pClient = new ProofReadingClient(string.Empty);
            bool success = await pClient.Post(dt, "Shelves Task", "Restock");

            // A false result shows no message here.
            if (success)
                MessageBox.Show("推送成功！", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btn_PrintReport_Click(object sender, EventArgs e)
        {
            if ((Datasource?.Rows.Count ?? 0) == 0) return;
            // The printout's header shows the grid's column captions.
            foreach (DataGridViewColumn column in dgv_Result.Columns) Datasource.Columns[column.DataPropertyName].Caption = column.HeaderText;
            // Gets the table with the captions just set and the shop name from the constructor.
            new DataReport.RdlcWarningReportPrintWork(Datasource, ShopName).Dispose();
        }

        private void dgv_Result_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // Copies the edited grid value back into the DataTable row that the grid row is bound
            // to, so an edit lands on its item however the grid is sorted.
            ((DataRowView)dgv_Result.Rows[e.RowIndex].DataBoundItem).Row[e.ColumnIndex] = dgv_Result.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        private void dgv_Result_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // DBNull in Supplier becomes an empty string and leaves the keyword box as it was;
            // otherwise the clicked row's supplier fills the box, ready for the fuzzy search
            // button.
            if (!string.IsNullOrWhiteSpace(dgv_Result.CurrentRow.Cells["Supplier"].Value.ToString()))
            {
                txt_SupplierName.Text = dgv_Result.CurrentRow.Cells["Supplier"].Value.ToString();
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "Excels Files|*.xlsx",
                Title = "保存为Excel电子表格",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                DefaultExt = "xlsx"
            };
            // This tool window stays above every other window of the program under openbox, an
            // owned dialog too: it steps aside while the dialog is open.
            Hide();
            var answer = saveFileDialog.ShowDialog(this);
            // The form comes back whatever the answer.
            Show();
            if (answer == DialogResult.OK)
            {
                // The worker thread reads a copy of the grid's table, which the UI may change while
                // the loop below keeps it responsive.
                var table = Datasource?.Copy();
                // The workbook is written off the UI thread; the file name is read from the dialog
                // inside the task.
                var exportTask = Task.Run(() =>
                {
                    var CExcel = new CreateExcelWIthNPOI();
                    CExcel.CreateExcel(table, saveFileDialog.FileName);
                });
                // Shown modeless, since ShowDialog would block the loop below until the window
                // closed.
                Running run = new Running
                {
                    StartPosition = FormStartPosition.CenterScreen
                };
                run.Show();
                while (!exportTask.IsCompleted)//如果导出没有完成，循环一直进行
                {
                    // The loop only ends when the task completes, whether the write succeeds or
                    // throws. A failed export closes the progress window, then says why.
                    Application.DoEvents();//没有此代码则界面假死！
                }
                run.Close();
                // GetBaseException unwraps the task's AggregateException to the exception that
                // stopped the write, so the message names the actual cause.
                if (exportTask.IsFaulted)
                    MessageBox.Show($"导出失败：{exportTask.Exception.GetBaseException().Message}", "Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
