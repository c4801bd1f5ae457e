using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CyvoLix;

namespace TortaVik {
	/// <summary>
	/// Holds only a 16x16 picture box whose image comes from this form's resources; EPRegistry
	/// reads the same image as its default tool box icon.
	/// </summary>
	public class FRMRES : System.Windows.Forms.Form {
		private System.Windows.Forms.PictureBox picReg;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FRMRES() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}  
			// Runs whether or not disposing is set, so the base form releases its own handles in
			// both paths.
			base.Dispose(disposing);
		}

	#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRMRES));
			this.picReg = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picReg
			// 
			this.picReg.Image = ((System.Drawing.Image)(resources.GetObject("picReg.Image")));
			this.picReg.Location = new System.Drawing.Point(48, 32);
			this.picReg.Name = "picReg";
			this.picReg.Size = new System.Drawing.Size(16, 16);
			this.picReg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picReg.TabIndex = 0;
			this.picReg.TabStop = false;
			// 
			// FRMRES
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.picReg);
			this.Name = "FRMRES";
			this.Text = "Form Registry";
			this.ResumeLayout(false);
		}
	#endregion
	}
}
