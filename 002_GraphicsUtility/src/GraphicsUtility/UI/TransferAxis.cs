using ZedGraph;

namespace GraphicsUtility.UI
{
    /// <summary>
    /// Puts curves on the Y or the Y2 axis: one row per curve, checked when it is on Y2.
    /// </summary>
    public class TransferAxis : CheckListDialog
    {
        private LineItem[] lineItems;

        public TransferAxis(LineItem[] lineItems) : base("Transfer Axis", "Y2 Axis")
        {
            this.lineItems = lineItems;
            foreach (LineItem lineItem in lineItems)
            {
                AddRow(lineItem.Label.Text, lineItem.IsY2Axis);
            }
        }

        protected override void OnAccept()
        {
            for (int i = 0; i < lineItems.Length; i++)
            {
                lineItems[i].IsY2Axis = IsChecked(i);
            }
        }

        public LineItem[] getLineItems()
        {
            return lineItems;
        }
    }
}
