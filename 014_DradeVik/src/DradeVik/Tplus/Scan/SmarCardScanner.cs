/*
 * Wraps a smart-card reader so that a card read produces the same scan-data event as the file
 * scanner it extends. It also forwards reader status changes from the shared ScardHandler
 * singleton. The parser and ScardAdapter are held as fields. ReadCardIncremental replaces them
 * with the ones it is given, subscribes to reader events, and runs the incremental card read with
 * a temporary progress callback. When that read succeeds it parses the parser's buffer and raises
 * the event.
 */
using System;
using DradeVik.Tplus.Reader;
using DradeVik.Tplus.Scans;
using DradeVik.Tplus.Referencedata;
using DradeVik.Tplus.Scard;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Server;

namespace DradeVik.Tplus.Scan
{
	public class SmarCardScanner : DTCOScanner
	{
		/// <summary>
		/// `new` hides the base event, so handlers attached through a DTCOScanner-typed reference
		/// go to the base event, which card reads never raise.
		/// </summary>
		public new event DataScanned OnDataScanned;
		public event CardReaderStatusHandler OnCardReaderStatusChanged;
		private Parser _parser = null;
		private ScardAdapter _scardAdapter = null;
		private bool _cardReaderStarted = false;
		private ScardEventHandler _eventHandlerCardReader;

		/// <summary>
		/// Null arguments are replaced with a fresh Parser and an adapter built on that parser. The
		/// chained parameterless constructor runs first so the delegate exists before
		/// InitCardReader subscribes it.
		/// </summary>
		public SmarCardScanner(Parser parser, ScardAdapter scardAdapter) : this()
		{
			_parser = parser;
			if (_parser == null) {
				_parser = new Parser();
			}

			_scardAdapter = scardAdapter;

			if (_scardAdapter == null) {
				_scardAdapter = new ScardAdapter(_parser);
			}

			InitCardReader();
		}
		public SmarCardScanner()
		{
			_eventHandlerCardReader = new ScardEventHandler(OnSmartCardEvent);
		}

		private void InitCardReader()
		{
			if (!_cardReaderStarted) {
				CardReaderStart();
			}
			// Removing before adding keeps exactly one subscription on the singleton, however
			// often this runs.
			ScardHandler.getInstance().ScardEvent -= _eventHandlerCardReader;
			ScardHandler.getInstance().ScardEvent += _eventHandlerCardReader;
		}
		
		private void CardReaderStart()
		{
				if (_scardAdapter == null) {
					// A missing adapter also replaces the current parser, so the adapter and
					// parser stay paired.
					_parser = new Parser();
					_scardAdapter = new ScardAdapter(_parser);
				}
				_cardReaderStarted = true;
		}

		private void CardReaderStop()
		{
			if (_scardAdapter != null) { // "Unsubscribe"
				ScardHandler.getInstance().ScardEvent -= _eventHandlerCardReader;
			}
			
			// just remove it - don't care about previous
			_scardAdapter = null;
			_cardReaderStarted = false;
		}

		/// <summary>
		/// read the card 
		/// </summary>
		public void ReadCardIncremental(DelegateUpdateCardReadProgress callBack)
		{
			ReadCardIncremental(_parser, _scardAdapter, callBack);
		}
		


		/// <summary>
		/// read the smart card.
		/// This function can be used before CommunicationManager communicates with server to check wether the card is empty, has new data... 
		/// </summary>
		public void ReadCardIncremental(Parser parser, ScardAdapter scardAdapter,
			DelegateUpdateCardReadProgress progressUpdaterCallback)
		{
			// These overwrite the stored pair, so later single-argument calls reuse them.
			_parser = parser;
			_scardAdapter = scardAdapter;

			InitCardReader();
			_scardAdapter.OnCardReadStep += progressUpdaterCallback;
			bool processed;
			try {
				processed = _scardAdapter.ProcessCardIncremental();
			} finally {
				// Runs even if the read throws, so progress callbacks never pile up across reads.
				_scardAdapter.OnCardReadStep -= progressUpdaterCallback;
			}

			DradeVik.Tplus.Reader.DBAdapter.DBBuffer buffer = _parser.GetDBBuffer();


			ScanData scanData = null;
			// Unlike the base ReadStream, a failed read throws nothing here; no event is raised.
			if ((processed) && (buffer != null)) {
				scanData = ParseBuffer(buffer, _parser);

				if ((OnDataScanned != null) && (OnDataScanned.GetInvocationList().Length > 0)) {
					// if the event has subscribers then trigger the event
					OnDataScanned(scanData);
				}
			}
		}

		private void OnSmartCardEvent(
			Object sender,
			ScardEventArgs eventArgs)
		{
			if (OnCardReaderStatusChanged != null) {
				OnCardReaderStatusChanged(eventArgs.Status);
			}
		}

	}
}
