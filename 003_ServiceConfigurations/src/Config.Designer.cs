namespace ServiceConfigurations
{
    partial class Config
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Config));
            this.btnSavePrinter = new System.Windows.Forms.Button();
            this.ddlPrinters = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtResponse = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnResetResponses = new System.Windows.Forms.Button();
            this.ddlBarcodeSize = new System.Windows.Forms.ComboBox();
            this.ddlBarcodeType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSavePrinter
            // 
            this.btnSavePrinter.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSavePrinter.Location = new System.Drawing.Point(400, 200);
            this.btnSavePrinter.Name = "btnSavePrinter";
            this.btnSavePrinter.Size = new System.Drawing.Size(172, 55);
            this.btnSavePrinter.TabIndex = 3;
            this.btnSavePrinter.Text = "Save Printer Settings";
            this.btnSavePrinter.UseVisualStyleBackColor = true;
            this.btnSavePrinter.Click += new System.EventHandler(this.btnSavePrinter_Click);
            // 
            // ddlPrinters
            // 
            this.ddlPrinters.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlPrinters.FormattingEnabled = true;
            this.ddlPrinters.Location = new System.Drawing.Point(244, 12);
            this.ddlPrinters.Name = "ddlPrinters";
            this.ddlPrinters.Size = new System.Drawing.Size(330, 31);
            this.ddlPrinters.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "Selected Receipt Printer :";
            // 
            // txtResponse
            // 
            this.txtResponse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtResponse.Location = new System.Drawing.Point(16, 261);
            this.txtResponse.Multiline = true;
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResponse.Size = new System.Drawing.Size(558, 157);
            this.txtResponse.TabIndex = 1;
            this.txtResponse.TextChanged += new System.EventHandler(this.txtResponse_TextChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(16, 432);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(52, 13);
            this.lblVersion.TabIndex = 92;
            this.lblVersion.Text = "Version : ";
            // 
            // btnResetResponses
            // 
            this.btnResetResponses.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetResponses.Location = new System.Drawing.Point(497, 425);
            this.btnResetResponses.Name = "btnResetResponses";
            this.btnResetResponses.Size = new System.Drawing.Size(75, 23);
            this.btnResetResponses.TabIndex = 101;
            this.btnResetResponses.Text = "Reset Logs";
            this.btnResetResponses.UseVisualStyleBackColor = true;
            this.btnResetResponses.Click += new System.EventHandler(this.btnResetResponses_Click);
            // 
            // ddlBarcodeSize
            // 
            this.ddlBarcodeSize.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlBarcodeSize.FormattingEnabled = true;
            this.ddlBarcodeSize.Items.AddRange(new object[] {
            "Small",
            "Medium",
            "Large"});
            this.ddlBarcodeSize.Location = new System.Drawing.Point(244, 86);
            this.ddlBarcodeSize.Name = "ddlBarcodeSize";
            this.ddlBarcodeSize.Size = new System.Drawing.Size(330, 31);
            this.ddlBarcodeSize.TabIndex = 103;
            // 
            // ddlBarcodeType
            // 
            this.ddlBarcodeType.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ddlBarcodeType.FormattingEnabled = true;
            this.ddlBarcodeType.Location = new System.Drawing.Point(244, 49);
            this.ddlBarcodeType.Name = "ddlBarcodeType";
            this.ddlBarcodeType.Size = new System.Drawing.Size(330, 31);
            this.ddlBarcodeType.TabIndex = 102;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(97, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 23);
            this.label3.TabIndex = 107;
            this.label3.Text = "Barcode Type :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(105, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 23);
            this.label5.TabIndex = 109;
            this.label5.Text = "Barcode Size :";
            // 
            // Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 454);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ddlBarcodeSize);
            this.Controls.Add(this.ddlBarcodeType);
            this.Controls.Add(this.btnResetResponses);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.txtResponse);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSavePrinter);
            this.Controls.Add(this.ddlPrinters);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Config";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Printing Service Configurations";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Config_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSavePrinter;
        private System.Windows.Forms.ComboBox ddlPrinters;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtResponse;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnResetResponses;
        private System.Windows.Forms.ComboBox ddlBarcodeSize;
        private System.Windows.Forms.ComboBox ddlBarcodeType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
    }
}
