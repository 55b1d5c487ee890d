using System.Windows.Forms;

namespace ObteMex.GUI
{
    public interface IAboutForm
    {
        void SetBuildNo(string buildNo);
        void SetEplanVersion(string eplanVersion);
        DialogResult ShowDialog();
    }
}
