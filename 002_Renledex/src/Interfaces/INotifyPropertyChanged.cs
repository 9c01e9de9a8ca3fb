namespace Renledex.Interfaces
{
    /// <summary>
    /// Change notice that also names a parent to pass it on to.
    /// </summary>
    public interface INotifyPropertyChanged
    {
        string PropertyName { get; set; }
        INotifyPropertyChanged notParent { get; set; }
        void NotifyPropertyChanged(string propertyName);
    }
}
