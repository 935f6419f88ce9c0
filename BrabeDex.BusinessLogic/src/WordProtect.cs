/*
 * Removing protection stores the document's current protection type in _type, and Protect_proof
 * later reapplies that type only while the document is still unprotected. The two calls must run
 * in that order on the same document. Errors from Word are logged instead of thrown.
 */
using Founder.Proofread.Log;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校时解除、审校后恢复文档保护：记下原保护方式，只恢复原来受保护的文档
    /// </summary>
    public class WordProtect
    {
        private Word.Document _document;
        /// <summary>
        /// Stays wdNoProtection until an unprotect actually removes protection, so Protect_proof
        /// does nothing for a document that was never protected. SetDocument does not reset it.
        /// </summary>
        private Word.WdProtectionType _type = Word.WdProtectionType.wdNoProtection;

        public WordProtect(Word.Document document)
        {
            _document = document;
        }

        public void SetDocument(Word.Document document)
        {
            _document = document;
        }

        public void UnProtect()
        {
            UnProtect_proof();
        }

        public void Protect()
        {
            Protect_proof();
        }

        /// <summary>
        /// 解除保护；失败（如有密码）时返回false
        /// </summary>
        public bool UnProtect_proof()
        {
            try
            {
                if (_document.ProtectionType != Word.WdProtectionType.wdNoProtection)
                {
                    // Read before Unprotect, since after it the document reports wdNoProtection.
                    _type = _document.ProtectionType;
                    _document.Unprotect();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        public void Protect_proof()
        {
            try
            {
                if (_type != Word.WdProtectionType.wdNoProtection && _document.ProtectionType == Word.WdProtectionType.wdNoProtection)
                    _document.Protect(_type);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
