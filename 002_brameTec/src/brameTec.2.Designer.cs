namespace brameTec {
    partial class brameTec : System.Windows.Forms.Form {
    }
}
