namespace ObteMex.GUI
{
    public interface IView
    {
        void UpdatePathToSampleExportFolder(string pathToSampleExportFolder);
    }
}
