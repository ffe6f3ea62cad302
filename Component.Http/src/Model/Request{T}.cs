namespace Component.Http.Model
{
    /// <summary>
    /// A request whose body is a model of type T, sent as JSON.
    /// </summary>
    public class Request<T> : Request
    {
        /// <summary>
        /// The model sent as the body; null sends no body.
        /// </summary>
        public T Model { get; set; }

        /// <inheritdoc />
        public override object Body => Model;
    }
}
