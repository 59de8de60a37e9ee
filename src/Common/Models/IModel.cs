namespace QuameTix.Common.Models
{
    /// <summary>
    /// A model that copies its values from another of its kind and into a new, separate instance.
    /// </summary>
    public interface IModel<T>
    {
        void CopyFrom(T baseObject);

        T CopyTo();
    }
}
