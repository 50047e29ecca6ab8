using System;
using System.Windows.Forms;
using Horoscope;

/// <summary>
/// The find-and-replace dialog of the prediction editors. In prediction mode (isPredictionMode) it
/// only asks for the two strings: OK stores them in PredictionEditor.SubstituteFrom/SubstituteTo,
/// which the callers then apply to a whole table. Bound to a text box (BindTextBox, shown
/// modeless), Replace All changes that text box. Its designer part is not in the sources; the
/// controls are the plainest that the callers use.
/// </summary>
public sealed class FindReplaceDialog : Form
{
    public bool isPredictionMode;
    private System.Windows.Controls.TextBox boundTextBox;
    private readonly TextBox findTextBox = new TextBox();
    private readonly TextBox replaceTextBox = new TextBox();
    private readonly Button okButton = new Button();
    private readonly Button cancelButton = new Button();

    public FindReplaceDialog()
    {
        Label findLabel = new Label { Text = "Find", Location = new System.Drawing.Point(8, 11), AutoSize = true };
        Label replaceLabel = new Label { Text = "Replace with", Location = new System.Drawing.Point(8, 39), AutoSize = true };
        findTextBox.Location = new System.Drawing.Point(90, 8);
        findTextBox.Width = 250;
        replaceTextBox.Location = new System.Drawing.Point(90, 36);
        replaceTextBox.Width = 250;
        okButton.Text = "OK";
        okButton.Location = new System.Drawing.Point(184, 66);
        okButton.Click += OnOkClick;
        cancelButton.Text = "Cancel";
        cancelButton.Location = new System.Drawing.Point(265, 66);
        cancelButton.DialogResult = DialogResult.Cancel;
        Controls.AddRange(new Control[] { findLabel, findTextBox, replaceLabel, replaceTextBox, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(350, 98);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Find & Replace";
        FormClosed += (s, e) => { if (boundTextBox != null) GlobalState.IsEditMode = false; };
    }

    /// <summary>Makes OK replace every occurrence in this text box (the editors' single-value mode).</summary>
    public void BindTextBox(ref System.Windows.Controls.TextBox textBox)
    {
        boundTextBox = textBox;
        okButton.Text = "Replace All";
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        if (isPredictionMode || boundTextBox == null)
        {
            PredictionEditor.SubstituteFrom = findTextBox.Text;
            PredictionEditor.SubstituteTo = replaceTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
            return;
        }
        if (findTextBox.Text.Length > 0)
            boundTextBox.Text = boundTextBox.Text.Replace(findTextBox.Text, replaceTextBox.Text);
    }
}
