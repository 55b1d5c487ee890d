using System;

namespace ObteMex.GUI
{
    public interface IStaticUpdateForm
    {
        event EventHandler StopClick;

        void ShowProgress();
        void SetMaxProgresSteps(int maxSteps);
        void RefreshProgress(int step, string partNumber);
        void CloseProgress();
    }
}
