// Stand-in for the control suite (outside code not available here): the namespaces its files share.
global using System;
global using System.Collections;
global using System.Collections.Generic;
global using System.Collections.ObjectModel;
global using System.ComponentModel;
global using System.Drawing;
global using System.Linq;
global using System.Windows.Forms;
