/*
 * Reads form definitions from the order service, either one by numeric id or as a filtered list.
 * Both public methods fill a getFormDefRequest, hand it to the private GetFormDefRequest paging
 * adapter and return its result. The adapter maps offset, limit and the three size fields onto the
 * request and response, and calls getFormDef in Execute. The client field is rebuilt with the new
 * session id whenever SessionManager raises its event, and each request object keeps the client it
 * was given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FleetboardSoap.OrderService;

namespace FleetboardSoap.ServiceFacade
{
    public class OrderServiceFacade
    {
        /// <summary>
        /// Written as OrderService.OrderService because a bare OrderService here names the
        /// namespace.
        /// </summary>
        private OrderService.OrderService _orderService;

        public OrderServiceFacade(string webserviceUrl)
        {
            // The first client is made without a session id. Later ones come from the handler
            // below, with the id just set.
            _orderService = ClientFactory.CreateClient<OrderService.OrderService>(webserviceUrl);

            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._orderService = ClientFactory.CreateClient<OrderService.OrderService>(webserviceUrl, sessionId));
        }

        /// <summary>
        /// Paging adapter for getFormDef. SetOffsetAndLimit changes the request object in place,
        /// and _response holds the last page, which the Get* hooks read.
        /// </summary>
        private class GetFormDefRequest : CursoringRequestBase<FormDef>
        {
            private readonly FleetboardSoap.OrderService.OrderService _service;
            private readonly getFormDefRequest _request;
            private getFormDefResponse1 _response;

            public GetFormDefRequest(FleetboardSoap.OrderService.OrderService service, getFormDefRequest request)
            {
                _service = service;
                _request = request;
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getFormDef.GetFormDefRequest.offset = offset;
                _request.getFormDef.GetFormDefRequest.limit = limit;
            }

            protected override IEnumerable<FormDef> GetResult()
            {
                return _response.getFormDefResponse.GetFormDefResponse.FormDef;
            }

            protected override string GetResponseSize()
            {
                return _response.getFormDefResponse.GetFormDefResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getFormDefResponse.GetFormDefResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getFormDefResponse.GetFormDefResponse.resultSize;
            }

            /// <summary>
            /// This request has no timestamp field, so begin and end are dropped.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            /// <summary>
            /// If the service call throws, LogEnd is skipped and _response keeps any earlier page.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("OrderService", "GetFormDef", "Offset: {0}, Limit: {1}", _request.getFormDef.GetFormDefRequest.offset, _request.getFormDef.GetFormDefRequest.limit);
                _response = _service.getFormDef(_request);
                ServiceLog.LogEnd("OrderService", "GetFormDef", "ResultSize: {0}, ResponseSize: {1}", _response.getFormDefResponse.GetFormDefResponse.resultSize, _response.getFormDefResponse.GetFormDefResponse.responseSize);
            }
        }

        /// <summary>
        /// Asks for exactly one id and returns what GetSingleResult makes of the pages. The id is
        /// written with InvariantCulture so no culture formatting reaches the request, and
        /// TmConfigId stays unspecified.
        /// </summary>
        public FormDef GetFormDef(long inoid)
        {
            var request = new GetFormDefRequest(_orderService,
                new getFormDefRequest(new getFormDef()
                {
                    GetFormDefRequest = new GetFormDefRequestType()
                    {
                        Inoid = new[] { inoid.ToString(CultureInfo.InvariantCulture) },
                        version = 10500,
                        versionSpecified = true
                    }
                }));

            return request.GetSingleResult();
        }

        /// <summary>
        /// Either filter may be left out. A null tmConfigId leaves TmConfigIdSpecified false, so
        /// that element is not serialized, and a null inoid sends no Inoid array at all. Unlike
        /// GetFormDef, this method formats the id with the current culture.
        /// </summary>
        public IEnumerable<FormDef> GetFormDefs(long? inoid = null, long? tmConfigId = null)
        {
            var request = new GetFormDefRequest(_orderService,
                new getFormDefRequest(new getFormDef()
                {
                        GetFormDefRequest = new GetFormDefRequestType()
                        {
                            TmConfigId = tmConfigId.GetValueOrDefault(),
                            TmConfigIdSpecified = tmConfigId.HasValue,
                            Inoid = inoid.HasValue ? new string[] { inoid.ToString() } : null,
                            version = 10500,
                            versionSpecified = true
                        }
                }));

            return request.GetAllResults();
        }
    }
}
