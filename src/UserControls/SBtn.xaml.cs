namespace IxtaDex.UserControls
{
    /// <summary>
    /// Handler type that receives a button's number as text.
    /// </summary>
    public delegate void SelBtnText(string btnNum);
}
