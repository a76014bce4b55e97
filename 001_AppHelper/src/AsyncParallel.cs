/*
 * Runs an async factory over every input item with at most maxConcurrency calls in flight, and
 * returns the results in input order. One SemaphoreSlim is shared by all the per-item lambdas:
 * each lambda waits for a slot, calls the factory, and releases the slot in finally. Cancellation
 * exceptions pass through unchanged. Any other failure is wrapped in an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AppHelper
{
    public class AsyncParallel
    {
        /// <summary>
        /// 并发限流执行多个异步任务（WhenAll语义）
        /// </summary>
        /// <typeparam name="T">输入项类型</typeparam>
        /// <typeparam name="TResult">任务返回结果类型</typeparam>
        /// <param name="items">待处理的输入集合</param>
        /// <param name="taskFactory">根据输入项创建异步任务的工厂方法</param>
        /// <param name="maxConcurrency">最大并发数量（默认10）</param>
        /// <param name="ct">取消令牌</param>
        /// <returns>所有任务完成后的结果数组（顺序与输入项一致）</returns>
        /// <exception cref="ArgumentNullException">传入的<paramref name="items"/>为null</exception>
        /// <exception cref="ArgumentException"><paramref name="maxConcurrency"/> ≤ 0</exception>
        public static async Task<TResult[]> WhenAllThrottledAsync<T, TResult>(
            IEnumerable<T> items,
            Func<T, CancellationToken, Task<TResult>> taskFactory,
            int maxConcurrency = 10,
            CancellationToken ct = default(CancellationToken))
        {
            #region 入参校验
            // Because the method is async, these argument exceptions are not thrown at the call.
            // They are stored in the returned task and raised when it is awaited.
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (maxConcurrency <= 0)
                throw new ArgumentException($"{nameof(maxConcurrency)} must be greater than 0", nameof(maxConcurrency));
            #endregion

            // 并发限流核心组件
            using (var semaphore = new SemaphoreSlim(maxConcurrency, maxConcurrency))
            {
                // ToArray runs the Select at once, starting every lambda. For 25 items and a limit
                // of 10, items 0-9 reach the factory during ToArray, and item 10 starts when one
                // of them releases. When awaited, WhenAll rethrows the first failure: an
                // OperationCanceledException (TaskCanceledException included) goes up as is, and
                // anything else becomes the inner exception of the AggregateException. The
                // semaphore is disposed once that await returns or throws.
                try
                {
                    // 将集合转换为任务数组（立即执行任务实例化）
                    var tasks = items.Select(async item =>
                    {
                        // 异步等待信号量（避免线程阻塞）
                        await semaphore.WaitAsync(ct).ConfigureAwait(false);
                        // The try opens only after the wait succeeds, so a cancelled WaitAsync
                        // never releases a slot it did not take.
                        try
                        {
                            // The same token reaches the factory, so cancellation can stop items
                            // that are still queued and, as far as the factory observes the token,
                            // items that are running.
                            return await taskFactory(item, ct).ConfigureAwait(false);
                        }
                        finally
                        {
                            // 确保任务完成后释放信号量
                            semaphore.Release();
                        }
                    }).ToArray();

                    // 等待所有任务完成（保留原始顺序）
                    return await Task.WhenAll(tasks).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    // 保留取消异常的堆栈信息
                    throw;
                }
                catch (Exception ex)
                {
                    // 包装异常以保留原始上下文
                    throw new AggregateException("并发任务执行过程中发生异常", ex);
                }
            }
        }
    }
}
