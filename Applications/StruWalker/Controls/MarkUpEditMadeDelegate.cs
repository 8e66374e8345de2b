using System;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// event mark up edited
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void MarkUpEditMadeEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// event mark up view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void MarkUpViewEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// event viewpoint edited
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ViewPointEditMadeEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// event viewpoint view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ViewPointViewEventHandler(object sender, System.EventArgs e);

}
