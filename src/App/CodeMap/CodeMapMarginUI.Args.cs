#pragma warning disable 1591

namespace App.CodeMap
{
    using System;

    internal sealed partial class CodeMapMargin
    {
        private sealed partial class RenderClosure
        {
            /// <summary>
            /// Runs on the dispatcher at render priority: gives the margin the queued width once
            /// the tree of that document's language has been laid out. A width of zero or less
            /// leaves the current width.
            /// </summary>
            public void Render()
            {
                try
                {
                    if (this.Owner != null && this.Width > 0)
                    {
                        this.Owner.Width = this.Width;
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.LogException(ex);
                }
            }
        }

        internal sealed partial class ItemMovedEventArgs
        {
            public CodeMapItem GetFromItem()
            {
                return this.fromItem;
            }

            public void SetFromItem(CodeMapItem value)
            {
                this.fromItem = value;
            }

            public CodeMapItem GetToItem()
            {
                return this.toItem;
            }

            public void SetToItem(CodeMapItem value)
            {
                this.toItem = value;
            }

            public Boolean GetInsertBefore()
            {
                return this.insertBefore;
            }

            public void SetInsertBefore(Boolean value)
            {
                this.insertBefore = value;
            }
        }

        internal sealed partial class FilterChangedEventArgs
        {
            public String GetText()
            {
                return this.text;
            }

            public void SetText(String value)
            {
                this.text = value;
            }
        }
    }
}
