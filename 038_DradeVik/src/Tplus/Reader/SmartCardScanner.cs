/*
 * Reads a driver card through a smart-card adapter supplied by the caller and reports the parsed
 * result through OnDataScanned. ReadCardIncremental installs the caller's parser and adapter and
 * makes sure the reader is marked started with the status handler attached to the shared
 * SmartcardHandler. It then runs ProcessCard with the progress callbacks attached only for that
 * call. Reader status changes from SmartcardHandler are forwarded to OnCardReaderStatusChanged.
 */
using System;

using DradeVik.Tplus.Logger;
using TachoPlus.SmartCardApi;
using TachoPlus.Parser;

namespace Tplus.Reader
{
    public class SmartCardScanner : DTCOScanner
    {
        private DataParser _parser;
        private ScardAdapter _scardAdapter;
        private bool _cardReaderStarted;
        private SmartcardEventHandler _eventHandlerCardReader;

        public SmartCardScanner()
        {
            _eventHandlerCardReader = new SmartcardEventHandler(OnSmartCardEvent);
        }

        public event DataScanned OnDataScanned;
        public event CardReaderStatusHandler OnCardReaderStatusChanged;

        /// <summary>
        /// Starting is skipped when already started, and the event handler stays attached only once
        /// however many reads call this.
        /// </summary>
        private void InitCardReader()
        {
            if (!_cardReaderStarted)
            {
                CardReaderStart();
            }
            SmartcardHandler.getInstance().ScardEvent -= _eventHandlerCardReader;
            SmartcardHandler.getInstance().ScardEvent += _eventHandlerCardReader;
        }
        private void CardReaderStart()
        {
            if (_scardAdapter == null)
            {
                _parser = new DataParser();
                _scardAdapter = new ScardAdapter(_parser);
            }
            _cardReaderStarted = true;
        }
        private void CardReaderStop()
        {
            if (_scardAdapter != null)
            {
                SmartcardHandler.getInstance().ScardEvent-=_eventHandlerCardReader;
            }
            _scardAdapter = null;
            _cardReaderStarted = false;
        }

        /// <summary>
        /// The caller's parser and adapter replace the fields, so CardReaderStart keeps them
        /// instead of creating its own.
        /// </summary>
        public void ReadCardIncremental(DataParser parser,ScardAdapter scardAdapter,
            DelegateUpdateCardReadProgress progressUpdaterCallback,Action<String,String> OnCardNameAndIdStepAction=null)
        {
            _parser = parser;
            _scardAdapter = scardAdapter;
            InitCardReader();
            bool success = false;

            try
            {
                _scardAdapter.OnCardReadStep += progressUpdaterCallback;
                _scardAdapter.OnCardNameAndIdStep += OnCardNameAndIdStepAction;
                success = _scardAdapter.ProcessCard();
            }
            finally
            {
                // Callbacks are removed even when ProcessCard throws, so repeated reads on the
                // same adapter do not stack them; an exception still skips OnDataScanned.
                _scardAdapter.OnCardReadStep -= progressUpdaterCallback;
                _scardAdapter.OnCardNameAndIdStep -= OnCardNameAndIdStepAction;
            }

            // A failed card read is reported as a null ScanData; a successful one is parsed with
            // the current UTC time passed to ParseBuffer.
            ScanData cardScanData = success ? ParseBuffer(_parser, DateTime.UtcNow) : null;
            if (OnDataScanned != null && OnDataScanned.GetInvocationList().Length > 0)
            {
                OnDataScanned(cardScanData);
            }

        }

        private void OnSmartCardEvent(object sender, SmartcardEventArgs eventArgs)
        {
            OnCardReaderStatusChanged?.Invoke(eventArgs.Status);
        }
    }
}
