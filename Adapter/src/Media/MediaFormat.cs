/*
 * Base for media format profiles: display name, icon file, file extension, quality and a keyed
 * parameter table, plus the element-name path that subclasses build parameter keys from while
 * parsing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace adapter.Media
{
    abstract class MediaFormat
    {
        internal string name = null;
        internal string iconFileName = null;
        internal bool selected = false;
        internal string format = null;
        internal float quality = 0.0F;
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        protected string nodeKey = "";
        protected ArrayList nodeNames = new ArrayList();
    }
}
