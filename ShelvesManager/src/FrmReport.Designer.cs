namespace ShelvesManager
{
    partial class FrmReport
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgv_Result = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_SupplierName = new System.Windows.Forms.TextBox();
            this.btn_Export = new System.Windows.Forms.Button();
            this.btn_Supplier = new System.Windows.Forms.Button();
            this.btn_Edit = new System.Windows.Forms.Button();
            this.btn_negtiveReport = new System.Windows.Forms.Button();
            this.btn_DeleteOne = new System.Windows.Forms.Button();
            this.btn_PrintReport = new System.Windows.Forms.Button();
            this.btn_PostToProofReading = new System.Windows.Forms.Button();
            this.btn_WarningReport = new System.Windows.Forms.Button();
            this.btn_Query = new System.Windows.Forms.Button();
            this.btn_BestSeller = new System.Windows.Forms.Button();
            this.btn_ViewPicture = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Result)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_Result
            // 
            this.dgv_Result.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_Result.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Result.Location = new System.Drawing.Point(-4, 0);
            this.dgv_Result.MultiSelect = false;
            this.dgv_Result.Name = "dgv_Result";
            this.dgv_Result.ReadOnly = true;
            this.dgv_Result.RowTemplate.Height = 23;
            this.dgv_Result.Size = new System.Drawing.Size(1110, 730);
            this.dgv_Result.TabIndex = 0;
            this.dgv_Result.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_Result_CellClick);
            this.dgv_Result.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv_Result_CellFormatting);
            this.dgv_Result.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_Result_CellPainting);
            this.dgv_Result.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_Result_CellValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "上架数小于";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(74, 7);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(66, 21);
            this.numericUpDown1.TabIndex = 2;
            this.numericUpDown1.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_Export);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btn_Supplier);
            this.panel1.Controls.Add(this.txt_SupplierName);
            this.panel1.Controls.Add(this.btn_Edit);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btn_negtiveReport);
            this.panel1.Controls.Add(this.btn_DeleteOne);
            this.panel1.Controls.Add(this.btn_PrintReport);
            this.panel1.Controls.Add(this.btn_PostToProofReading);
            this.panel1.Controls.Add(this.btn_WarningReport);
            this.panel1.Controls.Add(this.btn_Query);
            this.panel1.Controls.Add(this.btn_BestSeller);
            this.panel1.Controls.Add(this.numericUpDown1);
            this.panel1.Controls.Add(this.btn_ViewPicture);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(1109, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(147, 729);
            this.panel1.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(3, 259);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 20);
            this.label2.TabIndex = 14;
            this.label2.Text = "供应商关键字：";
            // 
            // txt_SupplierName
            // 
            this.txt_SupplierName.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_SupplierName.Location = new System.Drawing.Point(3, 286);
            this.txt_SupplierName.Name = "txt_SupplierName";
            this.txt_SupplierName.Size = new System.Drawing.Size(137, 26);
            this.txt_SupplierName.TabIndex = 12;
            // 
            // btn_Export
            // 
            this.btn_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Export.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Export.ForeColor = System.Drawing.Color.White;
            this.btn_Export.Image = global::ShelvesManager.Properties.Resources.xls__1_;
            this.btn_Export.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Export.Location = new System.Drawing.Point(3, 535);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(137, 60);
            this.btn_Export.TabIndex = 15;
            this.btn_Export.Text = "导出到Excel";
            this.btn_Export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Export.UseVisualStyleBackColor = true;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Supplier
            // 
            this.btn_Supplier.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Supplier.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Supplier.ForeColor = System.Drawing.Color.White;
            this.btn_Supplier.Image = global::ShelvesManager.Properties.Resources.user;
            this.btn_Supplier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Supplier.Location = new System.Drawing.Point(3, 316);
            this.btn_Supplier.Name = "btn_Supplier";
            this.btn_Supplier.Size = new System.Drawing.Size(137, 46);
            this.btn_Supplier.TabIndex = 13;
            this.btn_Supplier.Text = "模糊查询";
            this.btn_Supplier.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Supplier.UseVisualStyleBackColor = true;
            this.btn_Supplier.Click += new System.EventHandler(this.btn_Supplier_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Edit.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Edit.ForeColor = System.Drawing.Color.White;
            this.btn_Edit.Image = global::ShelvesManager.Properties.Resources.edit__1_;
            this.btn_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Edit.Location = new System.Drawing.Point(3, 368);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(137, 46);
            this.btn_Edit.TabIndex = 11;
            this.btn_Edit.Text = "编辑";
            this.btn_Edit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Edit.UseVisualStyleBackColor = true;
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // btn_negtiveReport
            // 
            this.btn_negtiveReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_negtiveReport.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_negtiveReport.ForeColor = System.Drawing.Color.White;
            this.btn_negtiveReport.Image = global::ShelvesManager.Properties.Resources.minus;
            this.btn_negtiveReport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_negtiveReport.Location = new System.Drawing.Point(3, 207);
            this.btn_negtiveReport.Name = "btn_negtiveReport";
            this.btn_negtiveReport.Size = new System.Drawing.Size(137, 46);
            this.btn_negtiveReport.TabIndex = 10;
            this.btn_negtiveReport.Text = "负库存";
            this.btn_negtiveReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_negtiveReport.UseVisualStyleBackColor = true;
            this.btn_negtiveReport.Click += new System.EventHandler(this.btn_negtiveReport_Click);
            // 
            // btn_DeleteOne
            // 
            this.btn_DeleteOne.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_DeleteOne.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_DeleteOne.ForeColor = System.Drawing.Color.White;
            this.btn_DeleteOne.Image = global::ShelvesManager.Properties.Resources.deleteBin;
            this.btn_DeleteOne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_DeleteOne.Location = new System.Drawing.Point(3, 423);
            this.btn_DeleteOne.Name = "btn_DeleteOne";
            this.btn_DeleteOne.Size = new System.Drawing.Size(137, 46);
            this.btn_DeleteOne.TabIndex = 6;
            this.btn_DeleteOne.Text = "删除";
            this.btn_DeleteOne.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_DeleteOne.UseVisualStyleBackColor = true;
            this.btn_DeleteOne.Click += new System.EventHandler(this.btn_DeleteOne_Click);
            // 
            // btn_PrintReport
            // 
            this.btn_PrintReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_PrintReport.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_PrintReport.ForeColor = System.Drawing.Color.White;
            this.btn_PrintReport.Image = global::ShelvesManager.Properties.Resources.printerBlue;
            this.btn_PrintReport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_PrintReport.Location = new System.Drawing.Point(3, 666);
            this.btn_PrintReport.Name = "btn_PrintReport";
            this.btn_PrintReport.Size = new System.Drawing.Size(137, 60);
            this.btn_PrintReport.TabIndex = 9;
            this.btn_PrintReport.Text = "打印清单";
            this.btn_PrintReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintReport.UseVisualStyleBackColor = true;
            this.btn_PrintReport.Click += new System.EventHandler(this.btn_PrintReport_Click);
            // 
            // btn_PostToProofReading
            // 
            this.btn_PostToProofReading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_PostToProofReading.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_PostToProofReading.ForeColor = System.Drawing.Color.White;
            this.btn_PostToProofReading.Image = global::ShelvesManager.Properties.Resources.send;
            this.btn_PostToProofReading.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_PostToProofReading.Location = new System.Drawing.Point(3, 601);
            this.btn_PostToProofReading.Name = "btn_PostToProofReading";
            this.btn_PostToProofReading.Size = new System.Drawing.Size(137, 60);
            this.btn_PostToProofReading.TabIndex = 5;
            this.btn_PostToProofReading.Text = "发送任务单";
            this.btn_PostToProofReading.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PostToProofReading.UseVisualStyleBackColor = true;
            this.btn_PostToProofReading.Click += new System.EventHandler(this.btn_PostToProofReading_Click);
            // 
            // btn_WarningReport
            // 
            this.btn_WarningReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_WarningReport.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_WarningReport.ForeColor = System.Drawing.Color.White;
            this.btn_WarningReport.Image = global::ShelvesManager.Properties.Resources.water_tank;
            this.btn_WarningReport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_WarningReport.Location = new System.Drawing.Point(3, 150);
            this.btn_WarningReport.Name = "btn_WarningReport";
            this.btn_WarningReport.Size = new System.Drawing.Size(137, 46);
            this.btn_WarningReport.TabIndex = 8;
            this.btn_WarningReport.Text = "常款缺货";
            this.btn_WarningReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_WarningReport.UseVisualStyleBackColor = true;
            this.btn_WarningReport.Click += new System.EventHandler(this.btn_WarningReport_Click);
            // 
            // btn_Query
            // 
            this.btn_Query.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Query.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Query.ForeColor = System.Drawing.Color.White;
            this.btn_Query.Image = global::ShelvesManager.Properties.Resources.search;
            this.btn_Query.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Query.Location = new System.Drawing.Point(3, 36);
            this.btn_Query.Name = "btn_Query";
            this.btn_Query.Size = new System.Drawing.Size(137, 46);
            this.btn_Query.TabIndex = 3;
            this.btn_Query.Text = "上架数查询";
            this.btn_Query.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Query.UseVisualStyleBackColor = true;
            this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);
            // 
            // btn_BestSeller
            // 
            this.btn_BestSeller.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BestSeller.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_BestSeller.ForeColor = System.Drawing.Color.White;
            this.btn_BestSeller.Image = global::ShelvesManager.Properties.Resources.best_seller;
            this.btn_BestSeller.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_BestSeller.Location = new System.Drawing.Point(3, 93);
            this.btn_BestSeller.Name = "btn_BestSeller";
            this.btn_BestSeller.Size = new System.Drawing.Size(137, 46);
            this.btn_BestSeller.TabIndex = 4;
            this.btn_BestSeller.Text = "畅销品";
            this.btn_BestSeller.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btn_BestSeller, "剩余存库数据低于进货总量50");
            this.btn_BestSeller.UseVisualStyleBackColor = true;
            this.btn_BestSeller.Click += new System.EventHandler(this.btn_BestSeller_Click);
            // 
            // btn_ViewPicture
            // 
            this.btn_ViewPicture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ViewPicture.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_ViewPicture.ForeColor = System.Drawing.Color.White;
            this.btn_ViewPicture.Image = global::ShelvesManager.Properties.Resources.visual;
            this.btn_ViewPicture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_ViewPicture.Location = new System.Drawing.Point(3, 477);
            this.btn_ViewPicture.Name = "btn_ViewPicture";
            this.btn_ViewPicture.Size = new System.Drawing.Size(137, 46);
            this.btn_ViewPicture.TabIndex = 7;
            this.btn_ViewPicture.Text = "查看大图";
            this.btn_ViewPicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_ViewPicture.UseVisualStyleBackColor = true;
            this.btn_ViewPicture.Click += new System.EventHandler(this.btn_ViewPicture_Click);
            // 
            // FrmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(53)))), ((int)(((byte)(108)))));
            this.ClientSize = new System.Drawing.Size(1256, 729);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dgv_Result);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmReport";
            this.Text = "Report";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Result)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_Result;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Button btn_Query;
        private System.Windows.Forms.Button btn_BestSeller;
        private System.Windows.Forms.Button btn_PostToProofReading;
        private System.Windows.Forms.Button btn_DeleteOne;
        private System.Windows.Forms.Button btn_ViewPicture;
        private System.Windows.Forms.Button btn_WarningReport;
        private System.Windows.Forms.Button btn_PrintReport;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btn_negtiveReport;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_Edit;
        private System.Windows.Forms.Button btn_Supplier;
        private System.Windows.Forms.TextBox txt_SupplierName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Export;
    }
}
