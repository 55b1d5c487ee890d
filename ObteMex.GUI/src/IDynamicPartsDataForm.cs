namespace ObteMex.GUI
{
    public interface IDynamicPartsDataForm
    {
        void Close();
        void ShowDialog(string title);
    }
}
