using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Business failure with a reason; the message is the reason's localized text formatted with
    /// <see cref="GetMessageFormatObjects"/>.
    /// </summary>
    public abstract class BusinessException<T> : Exception where T : struct
    {
        private readonly T reason;

        protected BusinessException(T reason)
            : this(reason, null)
        {
        }

        protected BusinessException(T reason, Exception innerException)
            : base(reason.ToString(), innerException)
        {
            this.reason = reason;
        }

        public T Reason
        {
            get { return this.reason; }
        }

        public override string Message
        {
            get
            {
                string text = EnumTextProvider.GetText(typeof(T), Convert.ToInt32(this.reason));
                object[] formatObjects = GetMessageFormatObjects();
                return formatObjects == null || formatObjects.Length == 0 ? text : string.Format(text, formatObjects);
            }
        }

        /// <summary>
        /// Arguments for the placeholders of the reason's text; none by default.
        /// </summary>
        protected virtual object[] GetMessageFormatObjects()
        {
            return null;
        }
    }
}
