/*
 * Template for paged SOAP listings: subclasses bind one request and response, and the base drives
 * offset and limit, calls Execute and yields the items. GetAllResults is a lazy iterator, so each
 * page is requested only when enumeration reaches it, and stopping early skips the remaining
 * calls. GetAllResultsWithDateRange cuts a window into consecutive chunks and pages through each
 * one in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FleetboardSoap.ServiceFacade
{
    internal abstract class CursoringRequestBase<T>
    {
        /// <summary>
        /// Requests offset 0 with limit 1. It throws when the page has a null item list and returns
        /// default(T) when the list is empty.
        /// </summary>
        public T GetSingleResult()
        {
            SetOffsetAndLimit("0", "1");
            Execute();
            IEnumerable<T> result = GetResult();
            if (result == null)
            {
                throw new Exception("No result");
            }
            return result.FirstOrDefault();
        }

        public IEnumerable<T> GetAllResults()
        {
            var offset = 0;
            int? limit = null;

            var receivedItems = 0;

            // The loop stops when any size field does not parse, when a page reports responseSize
            // 0, or when the items received reach resultSize.
            while (true)
            {
                // limit is null on the first request; after that it carries the limit the server
                // reported.
                SetOffsetAndLimit(offset.ToString(System.Globalization.CultureInfo.InvariantCulture), limit?.ToString(System.Globalization.CultureInfo.InvariantCulture));

                Execute();

                var responseSize = 0;
                if (!int.TryParse(GetResponseSize(), out responseSize))
                {
                    break;
                }
                if (responseSize == 0)
                {
                    break;
                }

                var resultSize = 0;
                if (!int.TryParse(GetResultSize(), out resultSize))
                {
                    break;
                }

                var responseLimit = 0;
                if (!int.TryParse(GetResponseLimit(), out responseLimit))
                {
                    break;
                }
                limit = responseLimit;

                foreach (T item in GetResult())
                {
                    receivedItems++;
                    yield return item;
                }

                // Example: resultSize 250 with a server limit of 100 requests offsets 0, 100 and
                // 200. After the third page 250 >= 250, so the loop ends.
                if (receivedItems >= resultSize)
                {
                    break;
                }

                // The offset advances by the server-reported page size, while the stop check
                // counts the items actually yielded.
                offset += responseSize;
            }
        }

        /// <summary>
        /// Gets results from begin to end. Delimits the requests according to maxSpan
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="maxSpan">When TimeSpan.Zero no maximum span is used</param>
        /// <returns></returns>
        public IEnumerable<T> GetAllResultsWithDateRange(DateTime begin, DateTime end, TimeSpan maxSpan)
        {
            IEnumerable<Tuple<DateTime, DateTime>> ranges = SplitDateRange(begin, end, maxSpan);
            foreach (var range in ranges)
            {
                // Dates are set before paging, so every page of a chunk carries that chunk's
                // bounds. Offset restarts at 0 for each chunk because GetAllResults keeps its
                // counters local.
                SetDate(range.Item1, range.Item2);
                foreach (T result in GetAllResults())
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Example: 00:00 to 10:00 with maxSpan 4h yields [00:00,04:00], [04:00,08:00] and
        /// [08:00,10:00], so neighbouring chunks share their boundary instant. A zero or negative
        /// maxSpan, or begin at or after end, yields one (begin, end) range.
        /// </summary>
        private IEnumerable<Tuple<DateTime, DateTime>> SplitDateRange(DateTime begin, DateTime end, TimeSpan maxSpan)
        {
            if (maxSpan <= TimeSpan.Zero)
            {
                yield return new Tuple<DateTime, DateTime>(begin, end);
                yield break;
            }
            var current = begin;
            while (current + maxSpan < end)
            {
                yield return new Tuple<DateTime, DateTime>(current, current + maxSpan);
                current += maxSpan;
            }
            yield return new Tuple<DateTime, DateTime>(current, end);
        }

        protected abstract void SetOffsetAndLimit(string offset, string limit);
        protected abstract IEnumerable<T> GetResult();
        protected abstract string GetResponseSize();
        protected abstract string GetResponseLimit();
        protected abstract string GetResultSize();
        protected abstract void SetDate(DateTime begin, DateTime end);
        protected abstract void Execute();
    }
}
