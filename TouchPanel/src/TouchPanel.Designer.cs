namespace TouchPanel
{
    partial class TouchPanel
    {
        ///  Required designer variable.
        private System.ComponentModel.IContainer components = null;

        ///  Clean up any resources being used.
        ///  <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchPanel));
            this.PanelNumberpad = new System.Windows.Forms.Panel();
            this.lbl_NumberPadClose = new System.Windows.Forms.Label();
            this.num_8 = new System.Windows.Forms.Label();
            this.num_7 = new System.Windows.Forms.Label();
            this.num_Percent = new System.Windows.Forms.Label();
            this.num_backspace = new System.Windows.Forms.Label();
            this.num_9 = new System.Windows.Forms.Label();
            this.num_minus = new System.Windows.Forms.Label();
            this.Num_0 = new System.Windows.Forms.Label();
            this.num_Enter = new System.Windows.Forms.Label();
            this.num_6 = new System.Windows.Forms.Label();
            this.num_5 = new System.Windows.Forms.Label();
            this.num_times = new System.Windows.Forms.Label();
            this.Num_dot = new System.Windows.Forms.Label();
            this.num_3 = new System.Windows.Forms.Label();
            this.num_4 = new System.Windows.Forms.Label();
            this.num_2 = new System.Windows.Forms.Label();
            this.Num_1 = new System.Windows.Forms.Label();
            this.Panelclock = new System.Windows.Forms.Panel();
            this.lbl_Date = new System.Windows.Forms.Label();
            this.lbl_colon = new System.Windows.Forms.Label();
            this.lbl_clock = new System.Windows.Forms.Label();
            this.PanelNumberpad.SuspendLayout();
            this.Panelclock.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelNumberpad
            // 
            this.PanelNumberpad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.PanelNumberpad.Controls.Add(this.lbl_NumberPadClose);
            this.PanelNumberpad.Controls.Add(this.num_8);
            this.PanelNumberpad.Controls.Add(this.num_7);
            this.PanelNumberpad.Controls.Add(this.num_Percent);
            this.PanelNumberpad.Controls.Add(this.num_backspace);
            this.PanelNumberpad.Controls.Add(this.num_9);
            this.PanelNumberpad.Controls.Add(this.num_minus);
            this.PanelNumberpad.Controls.Add(this.Num_0);
            this.PanelNumberpad.Controls.Add(this.num_Enter);
            this.PanelNumberpad.Controls.Add(this.num_6);
            this.PanelNumberpad.Controls.Add(this.num_5);
            this.PanelNumberpad.Controls.Add(this.num_times);
            this.PanelNumberpad.Controls.Add(this.Num_dot);
            this.PanelNumberpad.Controls.Add(this.num_3);
            this.PanelNumberpad.Controls.Add(this.num_4);
            this.PanelNumberpad.Controls.Add(this.num_2);
            this.PanelNumberpad.Controls.Add(this.Num_1);
            this.PanelNumberpad.Controls.Add(this.Panelclock);
            this.PanelNumberpad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelNumberpad.Location = new System.Drawing.Point(0, 0);
            this.PanelNumberpad.Name = "PanelNumberpad";
            this.PanelNumberpad.Size = new System.Drawing.Size(307, 239);
            this.PanelNumberpad.TabIndex = 2;
            // 
            // lbl_NumberPadClose
            // 
            this.lbl_NumberPadClose.BackColor = System.Drawing.Color.Red;
            this.lbl_NumberPadClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_NumberPadClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NumberPadClose.ForeColor = System.Drawing.Color.White;
            this.lbl_NumberPadClose.Location = new System.Drawing.Point(250, 2);
            this.lbl_NumberPadClose.Name = "lbl_NumberPadClose";
            this.lbl_NumberPadClose.Size = new System.Drawing.Size(46, 17);
            this.lbl_NumberPadClose.TabIndex = 13;
            this.lbl_NumberPadClose.Text = "X";
            this.lbl_NumberPadClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_NumberPadClose.Click += new System.EventHandler(this.lbl_NumberPadClose_Click);
            // 
            // num_8
            // 
            this.num_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_8.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_8.ForeColor = System.Drawing.Color.White;
            this.num_8.Image = ((System.Drawing.Image)(resources.GetObject("num_8.Image")));
            this.num_8.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_8.Location = new System.Drawing.Point(62, 1);
            this.num_8.Name = "num_8";
            this.num_8.Size = new System.Drawing.Size(57, 57);
            this.num_8.TabIndex = 0;
            this.num_8.Text = "8";
            this.num_8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_8.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_8.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_8.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_7
            // 
            this.num_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_7.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_7.ForeColor = System.Drawing.Color.White;
            this.num_7.Image = ((System.Drawing.Image)(resources.GetObject("num_7.Image")));
            this.num_7.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_7.Location = new System.Drawing.Point(2, 1);
            this.num_7.Name = "num_7";
            this.num_7.Size = new System.Drawing.Size(57, 57);
            this.num_7.TabIndex = 0;
            this.num_7.Text = "7";
            this.num_7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_7.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_7.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_7.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_Percent
            // 
            this.num_Percent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_Percent.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_Percent.ForeColor = System.Drawing.Color.White;
            this.num_Percent.Image = ((System.Drawing.Image)(resources.GetObject("num_Percent.Image")));
            this.num_Percent.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_Percent.Location = new System.Drawing.Point(182, 1);
            this.num_Percent.Name = "num_Percent";
            this.num_Percent.Size = new System.Drawing.Size(57, 57);
            this.num_Percent.TabIndex = 2;
            this.num_Percent.Text = "%";
            this.num_Percent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_Percent.Click += new System.EventHandler(this.num_Percent_Click);
            this.num_Percent.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_Percent.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_backspace
            // 
            this.num_backspace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_backspace.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_backspace.ForeColor = System.Drawing.Color.White;
            this.num_backspace.Image = ((System.Drawing.Image)(resources.GetObject("num_backspace.Image")));
            this.num_backspace.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_backspace.Location = new System.Drawing.Point(245, 18);
            this.num_backspace.Name = "num_backspace";
            this.num_backspace.Size = new System.Drawing.Size(53, 46);
            this.num_backspace.TabIndex = 0;
            this.num_backspace.Text = "←";
            this.num_backspace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_backspace.Click += new System.EventHandler(this.num_backspace_Click);
            this.num_backspace.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_backspace.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_9
            // 
            this.num_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_9.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_9.ForeColor = System.Drawing.Color.White;
            this.num_9.Image = ((System.Drawing.Image)(resources.GetObject("num_9.Image")));
            this.num_9.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_9.Location = new System.Drawing.Point(122, 1);
            this.num_9.Name = "num_9";
            this.num_9.Size = new System.Drawing.Size(57, 57);
            this.num_9.TabIndex = 0;
            this.num_9.Text = "9";
            this.num_9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_9.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_9.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_9.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_minus
            // 
            this.num_minus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_minus.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_minus.ForeColor = System.Drawing.Color.White;
            this.num_minus.Image = ((System.Drawing.Image)(resources.GetObject("num_minus.Image")));
            this.num_minus.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_minus.Location = new System.Drawing.Point(182, 60);
            this.num_minus.Name = "num_minus";
            this.num_minus.Size = new System.Drawing.Size(57, 57);
            this.num_minus.TabIndex = 0;
            this.num_minus.Text = "-";
            this.num_minus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_minus.Click += new System.EventHandler(this.num_minus_Click);
            this.num_minus.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_minus.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // Num_0
            // 
            this.Num_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Num_0.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num_0.ForeColor = System.Drawing.Color.White;
            this.Num_0.Image = global::TouchPanel.Properties.Resources.NumbericPadboder;
            this.Num_0.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Num_0.Location = new System.Drawing.Point(2, 178);
            this.Num_0.Name = "Num_0";
            this.Num_0.Size = new System.Drawing.Size(57, 57);
            this.Num_0.TabIndex = 1;
            this.Num_0.Text = "0";
            this.Num_0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Num_0.Click += new System.EventHandler(this.num_Numbers_Click);
            this.Num_0.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.Num_0.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_Enter
            // 
            this.num_Enter.BackColor = System.Drawing.Color.Lime;
            this.num_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_Enter.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_Enter.ForeColor = System.Drawing.Color.White;
            this.num_Enter.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_Enter.Location = new System.Drawing.Point(247, 70);
            this.num_Enter.Name = "num_Enter";
            this.num_Enter.Size = new System.Drawing.Size(53, 100);
            this.num_Enter.TabIndex = 0;
            this.num_Enter.Text = "』";
            this.num_Enter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.num_Enter.Click += new System.EventHandler(this.num_Enter_Click);
            // 
            // num_6
            // 
            this.num_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_6.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_6.ForeColor = System.Drawing.Color.White;
            this.num_6.Image = ((System.Drawing.Image)(resources.GetObject("num_6.Image")));
            this.num_6.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_6.Location = new System.Drawing.Point(122, 60);
            this.num_6.Name = "num_6";
            this.num_6.Size = new System.Drawing.Size(57, 57);
            this.num_6.TabIndex = 0;
            this.num_6.Text = "6";
            this.num_6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_6.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_6.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_6.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_5
            // 
            this.num_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_5.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_5.ForeColor = System.Drawing.Color.White;
            this.num_5.Image = ((System.Drawing.Image)(resources.GetObject("num_5.Image")));
            this.num_5.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_5.Location = new System.Drawing.Point(62, 60);
            this.num_5.Name = "num_5";
            this.num_5.Size = new System.Drawing.Size(57, 57);
            this.num_5.TabIndex = 0;
            this.num_5.Text = "5";
            this.num_5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_5.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_5.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_5.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_times
            // 
            this.num_times.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_times.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_times.ForeColor = System.Drawing.Color.White;
            this.num_times.Image = global::TouchPanel.Properties.Resources.NumbericPadboder;
            this.num_times.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_times.Location = new System.Drawing.Point(182, 119);
            this.num_times.Name = "num_times";
            this.num_times.Size = new System.Drawing.Size(57, 57);
            this.num_times.TabIndex = 0;
            this.num_times.Text = "×";
            this.num_times.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_times.Click += new System.EventHandler(this.num_times_Click);
            this.num_times.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_times.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // Num_dot
            // 
            this.Num_dot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Num_dot.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num_dot.ForeColor = System.Drawing.Color.White;
            this.Num_dot.Image = global::TouchPanel.Properties.Resources.NumbericPadboder;
            this.Num_dot.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Num_dot.Location = new System.Drawing.Point(62, 178);
            this.Num_dot.Name = "Num_dot";
            this.Num_dot.Size = new System.Drawing.Size(57, 57);
            this.Num_dot.TabIndex = 0;
            this.Num_dot.Text = ".";
            this.Num_dot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Num_dot.Click += new System.EventHandler(this.Num_dot_Click);
            this.Num_dot.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.Num_dot.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_3
            // 
            this.num_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_3.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_3.ForeColor = System.Drawing.Color.White;
            this.num_3.Image = ((System.Drawing.Image)(resources.GetObject("num_3.Image")));
            this.num_3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_3.Location = new System.Drawing.Point(122, 119);
            this.num_3.Name = "num_3";
            this.num_3.Size = new System.Drawing.Size(57, 57);
            this.num_3.TabIndex = 0;
            this.num_3.Text = "3";
            this.num_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_3.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_3.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_3.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_4
            // 
            this.num_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_4.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_4.ForeColor = System.Drawing.Color.White;
            this.num_4.Image = ((System.Drawing.Image)(resources.GetObject("num_4.Image")));
            this.num_4.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_4.Location = new System.Drawing.Point(2, 60);
            this.num_4.Name = "num_4";
            this.num_4.Size = new System.Drawing.Size(57, 57);
            this.num_4.TabIndex = 0;
            this.num_4.Text = "4";
            this.num_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_4.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_4.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_4.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // num_2
            // 
            this.num_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.num_2.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.num_2.ForeColor = System.Drawing.Color.White;
            this.num_2.Image = ((System.Drawing.Image)(resources.GetObject("num_2.Image")));
            this.num_2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.num_2.Location = new System.Drawing.Point(62, 119);
            this.num_2.Name = "num_2";
            this.num_2.Size = new System.Drawing.Size(57, 57);
            this.num_2.TabIndex = 0;
            this.num_2.Text = "2";
            this.num_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.num_2.Click += new System.EventHandler(this.num_Numbers_Click);
            this.num_2.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.num_2.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // Num_1
            // 
            this.Num_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Num_1.Font = new System.Drawing.Font("Microsoft YaHei UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num_1.ForeColor = System.Drawing.Color.White;
            this.Num_1.Image = ((System.Drawing.Image)(resources.GetObject("Num_1.Image")));
            this.Num_1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Num_1.Location = new System.Drawing.Point(2, 119);
            this.Num_1.Name = "Num_1";
            this.Num_1.Size = new System.Drawing.Size(57, 57);
            this.Num_1.TabIndex = 0;
            this.Num_1.Text = "1";
            this.Num_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Num_1.Click += new System.EventHandler(this.num_Numbers_Click);
            this.Num_1.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
            this.Num_1.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
            // 
            // Panelclock
            // 
            this.Panelclock.Controls.Add(this.lbl_Date);
            this.Panelclock.Controls.Add(this.lbl_colon);
            this.Panelclock.Controls.Add(this.lbl_clock);
            this.Panelclock.Location = new System.Drawing.Point(116, 147);
            this.Panelclock.Name = "Panelclock";
            this.Panelclock.Size = new System.Drawing.Size(188, 92);
            this.Panelclock.TabIndex = 11;
            // 
            // lbl_Date
            // 
            this.lbl_Date.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.lbl_Date.Font = new System.Drawing.Font("Arial Narrow", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Date.ForeColor = System.Drawing.Color.White;
            this.lbl_Date.Location = new System.Drawing.Point(11, 25);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(182, 23);
            this.lbl_Date.TabIndex = 8;
            this.lbl_Date.Text = "2018-6-3 SUN";
            this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_colon
            // 
            this.lbl_colon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.lbl_colon.Font = new System.Drawing.Font("Digital-7 Mono", 39.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_colon.ForeColor = System.Drawing.Color.White;
            this.lbl_colon.Location = new System.Drawing.Point(81, 42);
            this.lbl_colon.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_colon.Name = "lbl_colon";
            this.lbl_colon.Size = new System.Drawing.Size(31, 56);
            this.lbl_colon.TabIndex = 9;
            this.lbl_colon.Text = ":";
            this.lbl_colon.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbl_clock
            // 
            this.lbl_clock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.lbl_clock.Font = new System.Drawing.Font("Digital-7 Mono", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_clock.ForeColor = System.Drawing.Color.White;
            this.lbl_clock.Location = new System.Drawing.Point(13, 24);
            this.lbl_clock.Name = "lbl_clock";
            this.lbl_clock.Size = new System.Drawing.Size(171, 69);
            this.lbl_clock.TabIndex = 7;
            this.lbl_clock.Text = "00  00";
            this.lbl_clock.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // TouchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Controls.Add(this.PanelNumberpad);
            this.Name = "TouchPanel";
            this.Size = new System.Drawing.Size(307, 239);
            this.PanelNumberpad.ResumeLayout(false);
            this.Panelclock.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Panel PanelNumberpad;
        public System.Windows.Forms.Label lbl_NumberPadClose;
        public System.Windows.Forms.Label num_8;
        public System.Windows.Forms.Label num_7;
        public System.Windows.Forms.Label num_Percent;
        public System.Windows.Forms.Label num_backspace;
        public System.Windows.Forms.Label num_9;
        public System.Windows.Forms.Label num_minus;
        public System.Windows.Forms.Label Num_0;
        public System.Windows.Forms.Label num_Enter;
        public System.Windows.Forms.Label num_6;
        public System.Windows.Forms.Label num_5;
        public System.Windows.Forms.Label num_times;
        public System.Windows.Forms.Label Num_dot;
        public System.Windows.Forms.Label num_3;
        public System.Windows.Forms.Label num_4;
        public System.Windows.Forms.Label num_2;
        public System.Windows.Forms.Label Num_1;
        public System.Windows.Forms.Panel Panelclock;
        public System.Windows.Forms.Label lbl_Date;
        public System.Windows.Forms.Label lbl_colon;
        public System.Windows.Forms.Label lbl_clock;



    }
}
