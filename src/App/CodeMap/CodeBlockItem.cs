/*
 * A node in a tree of code blocks, bound to the UI through change notification. Each node carries
 * display text, a reserved word, two extra info strings, block-kind flags, selection and expansion
 * state, icon paths, and a text-buffer location. Children live in Items and the parent in
 * ParentItem, but this class keeps no link between them, so whoever builds the tree must set both.
 * Most setters raise PropertyChanged on every assignment, even when the value is unchanged.
 * ParentItem, Location, MinOpacity and ID raise nothing, so bindings to them do not update after a
 * change.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Microsoft.VisualStudio.Text;

namespace App.CodeMap
{
    internal sealed class CodeBlockItem : NotifyPropertyChangedBase
    {
        private bool isIfBlock;
        private bool isSelectBlock;
        private bool isWhileBlock;
        private bool isForBlock;
        private bool hasChildren;
        /// <summary>
        /// Back-reference to the containing node. Adding a node to another node's Items leaves this
        /// unchanged, so the caller must assign it.
        /// </summary>
        private CodeBlockItem parentItem;
        /// <summary>
        /// A tracking point moves with edits to its text buffer, so the node can still find its
        /// place after the code around it changes.
        /// </summary>
        private ITrackingPoint location;
        private bool isSelected;
        private bool isMethodNameAtRoot;
        private bool isExpanded;
        private string id;
        private string text = string.Empty;
        private string reservedWord = string.Empty;
        private string additionalInfo = string.Empty;
        private string additionalInfo2 = string.Empty;
        /// <summary>
        /// Starts as an empty collection, so a new node can take children without the caller
        /// creating one first.
        /// </summary>
        private ObservableCollection<CodeBlockItem> items =
                new ObservableCollection<CodeBlockItem>();
        private string imageSource = string.Empty;
        private string imageSourceExpandCollapse = string.Empty;
        /// <summary>
        /// Default opacity of 0.8. Its setter raises no notification, so bound views keep the old
        /// value until they read it again.
        /// </summary>
        private double minOpacity = 0.8;

        /// <summary>
        /// Private, so code outside this class must create a node through one of the constructors
        /// that take text.
        /// </summary>
        private CodeBlockItem()
        {
        }

        public CodeBlockItem(string text)
        {
            // Goes through the property rather than the field, so even construction raises a
            // "Text" change notification.
            Text = text;
        }

        public CodeBlockItem(string text, ITrackingPoint location)
                : this(text)
        {
            Location = location;
        }

        /// <summary>
        /// The chained constructors run in a fixed order: Text is set first, then Location, then
        /// ReservedWord.
        /// </summary>
        public CodeBlockItem(string reservedWord, string text, ITrackingPoint location)
                : this(text, location)
        {
            ReservedWord = reservedWord;
        }

        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                text = value;
                RaisePropertyChanged("Text");
            }
        }

        public string ReservedWord
        {
            get
            {
                return reservedWord;
            }

            set
            {
                reservedWord = value;
                RaisePropertyChanged("ReservedWord");
            }
        }

        public string AdditionalInfo
        {
            get
            {
                return additionalInfo;
            }

            set
            {
                additionalInfo = value;
                RaisePropertyChanged("AdditionalInfo");
            }
        }

        public string AdditionalInfo2
        {
            get
            {
                return additionalInfo2;
            }

            set
            {
                additionalInfo2 = value;
                RaisePropertyChanged("AdditionalInfo2");
            }
        }

        public bool IsIfBlock
        {
            get
            {
                return isIfBlock;
            }

            set
            {
                isIfBlock = value;
                RaisePropertyChanged("IsIfBlock");
            }
        }

        public bool IsSelectBlock
        {
            get
            {
                return isSelectBlock;
            }

            set
            {
                isSelectBlock = value;
                RaisePropertyChanged("IsSelectBlock");
            }
        }

        public bool IsWhileBlock
        {
            get
            {
                return isWhileBlock;
            }

            set
            {
                isWhileBlock = value;
                RaisePropertyChanged("IsWhileBlock");
            }
        }

        public bool IsForBlock
        {
            get
            {
                return isForBlock;
            }

            set
            {
                isForBlock = value;
                RaisePropertyChanged("IsForBlock");
            }
        }

        /// <summary>
        /// Stored on its own and never computed from Items.Count, so it can disagree with the
        /// actual children unless the caller keeps the two in step.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return hasChildren;
            }

            set
            {
                hasChildren = value;
                RaisePropertyChanged("HasChildren");
            }
        }

        public ObservableCollection<CodeBlockItem> Items
        {
            get
            {
                return items;
            }

            set
            {
                // Raising "Items" makes bindings switch to the new collection. Changes to the old
                // collection are no longer shown after that.
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        public CodeBlockItem ParentItem
        {
            get
            {
                return parentItem;
            }

            set
            {
                parentItem = value;
            }
        }

        public ITrackingPoint Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public string ImageSource
        {
            get
            {
                return imageSource;
            }

            set
            {
                imageSource = value;
                RaisePropertyChanged("ImageSource");
            }
        }

        public string ImageSourceExpandCollapse
        {
            get
            {
                return imageSourceExpandCollapse;
            }

            set
            {
                imageSourceExpandCollapse = value;
                RaisePropertyChanged("ImageSourceExpandCollapse");
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public double MinOpacity
        {
            get
            {
                return minOpacity;
            }

            set
            {
                minOpacity = value;
            }
        }

        public bool IsMethodNameAtRoot
        {
            get
            {
                return isMethodNameAtRoot;
            }

            set
            {
                isMethodNameAtRoot = value;
                RaisePropertyChanged("IsMethodNameAtRoot");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }

            set
            {
                isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Plain storage with no notification. Nothing in this class reads it or checks that it is
        /// unique.
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
    }
}
