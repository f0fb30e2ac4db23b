using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// A text box that takes digits only (control keys such as Backspace still work).
	/// </summary>
	public class NumericTextBox : TextBox {

		protected override void OnKeyPress(KeyPressEventArgs e) {
			if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
