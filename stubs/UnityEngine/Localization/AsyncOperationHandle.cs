// Stand-in for Unity's Addressables resource manager (UnityEngine.ResourceManagement.AsyncOperations): an operation handle, already complete since the stand-in loads its data at once.
using System;
using System.Collections;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        private readonly TObject m_Result;

        public AsyncOperationHandle(TObject result)
        {
            m_Result = result;
        }

        /// <summary>
        /// IsDone is always true and Status is always Succeeded here, because nothing loads; a real
        /// Addressables handle reports progress and can fail.
        /// </summary>
        public bool IsDone => true;
        public AsyncOperationStatus Status => AsyncOperationStatus.Succeeded;
        public TObject Result => m_Result;

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { value?.Invoke(this); }
            remove { }
        }

        public TObject WaitForCompletion()
        {
            return m_Result;
        }

        object IEnumerator.Current => null;

        bool IEnumerator.MoveNext()
        {
            return false;
        }

        void IEnumerator.Reset()
        {
        }
    }
}
