/*
 * Tablet checklist that counts completed tasks. Each completion empties the progress bar with
 * animation and ticks the next task. It then shows the inventory again, or at the sixth task
 * switches the office scene to its ending. Reset clears every task mark and the count.
 */
using UnityEngine;

using UnityEngine.UI;

public class C_UITablet : C_UIElement
{
    [SerializeField]
    C_UITabletTask[] mmc_TabletTasks;

    int m_completedTasks;

    public override void f_StartElement()
    {

    }

    public override void f_ResetElement()
    {
        base.f_ResetElement();

        foreach(C_UITabletTask tabletTask in mmc_TabletTasks)
        {
            tabletTask.f_ResetTask();
        }

        m_completedTasks = 0;
    }

    public override void f_UpdateCompletedTasks()
    {
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(0, true);
        // The count is also the index of the next task to tick, so tasks are ticked in array
        // order.
        mmc_TabletTasks[m_completedTasks].f_SetCompleted();
        m_completedTasks++;

        if (m_completedTasks < 6)
        {
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep(), true);
        }

        if(m_completedTasks == 6)
        {
            C_Core.f_GetGameScenes().f_GetScene(C_Enums.SceneType.Office).f_SwitchToStep(C_Enums.OfficeStage.Ending);
        }
    }

    public int f_GetNumberOfCompletedTasks()
    {
        return m_completedTasks;
    }

    C_UIInventory f_GetTray()
    {
        return (C_UIInventory)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory);
    }



}
