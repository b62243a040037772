/*
 * Turns downloader console output into item-level progress for a batch of known size. Each line
 * passed to TryProcessOutputLine can advance a started-item counter, either from explicit "item N
 * of M" lines or, until one of those appears, by counting URL-extraction lines. The processed
 * count lags the started item by one until CompleteOperation marks every item done.
 */
using System;
using System.Text.RegularExpressions;

namespace MiniLoadNG
{
    internal sealed class MultipleDownloadsProgressTracker
    {
        private static readonly Regex ItemIndexRegex = new Regex(
            @"Downloading item (?<current>\d+) of (?<total>\d+)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled
        );

        private static readonly Regex ExtractingUrlRegex = new Regex(
            @"\] Extracting URL:",
            RegexOptions.IgnoreCase | RegexOptions.Compiled
        );

        private readonly int _totalItems;
        private int _startedItems;
        private int _processedItems;
        private bool _usesExplicitItemNumbers;

        public MultipleDownloadsProgressTracker(int totalItems)
        {
            // Clamping to at least 1 keeps CalculatePercent from dividing by zero when the count
            // is zero or negative.
            _totalItems = Math.Max(1, totalItems);
        }

        public int TotalItems
        {
            get { return _totalItems; }
        }

        public bool TryProcessOutputLine(
            string line,
            out int currentItem,
            out int processedItems,
            out int operationPercent)
        {
            currentItem = 0;
            processedItems = _processedItems;
            operationPercent = CalculatePercent(_processedItems);

            var itemMatch = ItemIndexRegex.Match(line);
            if (itemMatch.Success)
            {
                // Set even if the number fails to parse, so from here on extraction lines no
                // longer move progress.
                _usesExplicitItemNumbers = true;

                int newCurrentItem;
                if (int.TryParse(itemMatch.Groups["current"].Value, out newCurrentItem))
                {
                    // Forced into 1..total; with a total of 5, "item 7 of 9" becomes item 5.
                    newCurrentItem = Math.Min(Math.Max(newCurrentItem, 1), _totalItems);

                    // Repeated or lower item numbers are ignored, so progress never goes backward.
                    if (newCurrentItem > _startedItems)
                    {
                        _startedItems = newCurrentItem;
                        // Starting item N means N-1 are finished: item 3 of 4 gives 2 processed,
                        // 50%.
                        _processedItems = Math.Min(_startedItems - 1, _totalItems);

                        currentItem = _startedItems;
                        processedItems = _processedItems;
                        operationPercent = CalculatePercent(_processedItems);

                        return true;
                    }
                }

                return false;
            }

            if (_usesExplicitItemNumbers)
            {
                return false;
            }

            if (!ExtractingUrlRegex.IsMatch(line))
            {
                return false;
            }

            // Counting stops at the total, so extra extraction lines cannot push past it.
            if (_startedItems >= _totalItems)
            {
                return false;
            }

            _startedItems += 1;
            _processedItems = Math.Min(_startedItems - 1, _totalItems);

            currentItem = _startedItems;
            processedItems = _processedItems;
            operationPercent = CalculatePercent(_processedItems);

            return true;
        }

        public int CompleteOperation()
        {
            _processedItems = _totalItems;
            return CalculatePercent(_processedItems);
        }

        private int CalculatePercent(int processedItems)
        {
            // For example, 1 of 8 is 12.5, which rounds away from zero to 13.
            var percent = (int)Math.Round(
                processedItems * 100.0 / _totalItems,
                MidpointRounding.AwayFromZero
            );

            if (percent < 0)
            {
                return 0;
            }

            if (percent > 100)
            {
                return 100;
            }

            return percent;
        }
    }
}
