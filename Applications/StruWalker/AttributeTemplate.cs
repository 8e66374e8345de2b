using System.Collections.Generic;
using TALLENEX.Applications.StruWalker.Controls;


namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// delegate for attribute changes
    /// </summary>
    /// <param name="templates"></param>
    public delegate void AttributeChangeDelegate(List<AttributeTemplate> templates);
}
