/*
 * Holds subitem details for split-container scripting. The base class stores a split position that
 * stays at -1 until set, and the derived panel class adds an integer index taken from an Index
 * argument when it is constructed. Both values are plain mutable fields with getters and setters.
 */
namespace Rational.Test.Ft.Domain.Net
{
    using System;
    using Rational.Test.Ft.Script;
    
    public class SplitContainerSubitemInfo : SubitemInfo
    {
        private int SplitPosition = -1;

        public SplitContainerSubitemInfo() : base()
        {
            
        }

        public SplitContainerSubitemInfo(int position) : base()
        {
            SplitPosition = position;
        }

        public void SetPosition(int position)
        {
            SplitPosition = position;
        }

        public int GetPosition()
        {
            return SplitPosition;
        }
    }

    public class PanelSubitemInfo : SplitContainerSubitemInfo
    {
        private int index;

        public PanelSubitemInfo(Index info) : base()
        {
            // The panel constructor calls the base with no position, so GetPosition returns -1
            // until SetPosition is called.
            index = info.GetIndex();
        }

        public virtual void SetIndex(int index)
        {
            this.index = index;
        }

        public virtual int GetIndex()
        {
            return index;
        }
    }
}
