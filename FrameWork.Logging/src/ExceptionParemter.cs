/*
 * Holds one untyped name/value pair, which Log and LogByPath write as name=value in an exception
 * entry's parameter list; a null name or value prints as empty text there.
 */
namespace FrameWork.Logging
{
    public class ExceptionParemter
    {
        private object _parameterName;
        private object _parameterValue;

        public object ParemeterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        public object ParemeterValue
        {
            get { return _parameterValue; }
            set { _parameterValue = value; }
        }

        public ExceptionParemter(object paremeterName, object paremeterValue)
        {
            ParemeterName = paremeterName;
            ParemeterValue = paremeterValue;
        }
    }
}
