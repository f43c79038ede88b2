namespace TalmeLio
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLatitude = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLatitude = new System.Windows.Forms.Button();
            this.txtLongitude = new System.Windows.Forms.TextBox();
            this.txtMilleage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtLatitude
            // 
            this.txtLatitude.Location = new System.Drawing.Point(104, 41);
            this.txtLatitude.Name = "txtLatitude";
            this.txtLatitude.Size = new System.Drawing.Size(197, 20);
            this.txtLatitude.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Latitude";
            // 
            // btnLatitude
            // 
            this.btnLatitude.Location = new System.Drawing.Point(334, 37);
            this.btnLatitude.Name = "btnLatitude";
            this.btnLatitude.Size = new System.Drawing.Size(75, 23);
            this.btnLatitude.TabIndex = 2;
            this.btnLatitude.Text = "Convert";
            this.btnLatitude.UseVisualStyleBackColor = true;
            this.btnLatitude.Click += new System.EventHandler(this.btnLatitude_Click);
            // 
            // txtLongitude
            // 
            this.txtLongitude.Location = new System.Drawing.Point(104, 87);
            this.txtLongitude.Name = "txtLongitude";
            this.txtLongitude.Size = new System.Drawing.Size(204, 20);
            this.txtLongitude.TabIndex = 3;
            // 
            // txtMilleage
            // 
            this.txtMilleage.Location = new System.Drawing.Point(104, 131);
            this.txtMilleage.Name = "txtMilleage";
            this.txtMilleage.Size = new System.Drawing.Size(204, 20);
            this.txtMilleage.TabIndex = 4;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.txtMilleage);
            this.Controls.Add(this.txtLongitude);
            this.Controls.Add(this.btnLatitude);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLatitude);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtLatitude;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnLatitude;
        private System.Windows.Forms.TextBox txtLongitude;
        private System.Windows.Forms.TextBox txtMilleage;

    }
}
