using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CYBEREL.DomainModel.Core.Enums;
using CYBEREL.DomainService.HttpClientCore;
using CYBEREL.DomainService.Payments.Asaas.DomainModel;
using CYBEREL.DomainService.Payments.Asaas.Models;
using CYBEREL.Service.AppEnviroment;
using CYBEREL.Data.Core;

namespace CYBEREL.DomainService.Payments.Asaas;

/// <summary>
/// Gateway client. It picks its account key per request from the database and turns every failed
/// response into a tracked UserFriendlyException.
/// </summary>
public class AsaasService : HttpServiceBase
{
    private const string baseAddress = "https://www.asaas.com/api/v3";
    private const string baseSandboxAddress = "https://sandbox.asaas.com/api/v3";
    private const string baseMockAddress = "https://private-anon-19ee006a7c-asaasv3.apiary-mock.com/api/v3";

    private readonly ILogger<AsaasService> _logger;
    private readonly IRepository<AsaasAccount> _asaasAccountRepository;
    private readonly IRepository<Data.RequestConfigTracking> _requestConfigTrackingRepository;
    private readonly IHttpContextAccessor _httpContext;
    /// <summary>
    /// ASAAS_URL, when set, points the client at another server (such as a stand-in on this
    /// machine). Otherwise production is used unless ASAAS_SANDBOX is set to true; the default when
    /// the variable is absent is false.
    /// </summary>
    public override string BaseUrl
    {
        get
        {
            var url = AppEnviromentService.GetEnvironmentVariable<string>("ASAAS_URL", "", false);
            if (!string.IsNullOrEmpty(url))
            {
                return url;
            }
            if (AppEnviromentService.GetEnvironmentVariable<bool>("ASAAS_SANDBOX", "", false))
            {
                return "https://sandbox.asaas.com";
            }
            return "https://www.asaas.com";
        }
    }

    public override string UrlPrefix => "/api/v3";
    /// <summary>
    /// Request bodies use camelCase property names and leave out null properties, so optional
    /// fields that were not set are not sent at all. Dates are written as yyyy-MM-dd, which drops
    /// any time of day.
    /// </summary>
    protected override JsonSerializerSettings RequestJsonSerializerSettings => new()
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver(),
        DateFormatString = "yyyy-MM-dd",
        NullValueHandling = NullValueHandling.Ignore,
    };

    /// <summary>
    /// Response settings do not use the camelCase resolver. Newtonsoft matches JSON names to
    /// properties case-insensitively when reading, so camelCase payloads still bind. A new settings
    /// object is built on every access.
    /// </summary>
    protected override JsonSerializerSettings ResposeJsonSerializerSettings => new()
    {
        DateFormatString = "yyyy-MM-dd",
        NullValueHandling = NullValueHandling.Ignore,
    };

    /// <summary>
    /// The repositories supply the account keys and store failed requests. The HttpContext accessor
    /// provides the organization and user claims that are used when a request does not carry them.
    /// </summary>
    public AsaasService(IRepository<Data.RequestConfigTracking> requestConfigTrackingRepository, ILogger<AsaasService> logger, ILogger<HttpServiceBase> httpServiceBaselogger, HttpClient httpClient, IRepository<AsaasAccount> asaasAccountRepository, IHttpContextAccessor httpContext)
        : base(httpClient, httpServiceBaselogger)
    {
        _asaasAccountRepository = asaasAccountRepository;
        _requestConfigTrackingRepository = requestConfigTrackingRepository;
        _httpContext = httpContext;
        _logger = logger;
    }

    protected long _organizationId { get; set; }

    public long OrganizationId
    {
        get
        {
            // Zero stands for "not resolved yet". A successfully parsed claim is cached in
            // _organizationId. A missing, unauthenticated or unparsable claim is not cached, so
            // the claims are read again on the next access.
            if (_organizationId == 0)
            {
                if (_httpContext != null && _httpContext.HttpContext is not null
                    && _httpContext.HttpContext.User != null
                    && _httpContext.HttpContext.User.Identity != null
                    && _httpContext.HttpContext.User.Identity.IsAuthenticated
                    && _httpContext.HttpContext.User.Claims != null)
                {
                    // The organization id travels in the groupsid claim and must be a number that
                    // parses as a long. Any other value leaves the id at 0.
                    var orgIdClaim = _httpContext.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/groupsid");
                    if (orgIdClaim != null)
                    {
                        if (long.TryParse(orgIdClaim.Value, out var orgIdLongParsed))
                        {
                            _organizationId = orgIdLongParsed;
                        };
                    }
                }
            }
            return _organizationId;
        }
    }

    protected long? _userId { get; set; }

    public long? UserId
    {
        get
        {
            // Null stands for "not resolved yet". Only a successfully parsed sid claim is cached;
            // otherwise the claims are read again on each access and null is returned.
            if (_userId == null)
            {
                if (_httpContext != null && _httpContext.HttpContext is not null
                    && _httpContext.HttpContext.User != null
                    && _httpContext.HttpContext.User.Identity != null
                    && _httpContext.HttpContext.User.Identity.IsAuthenticated
                    && _httpContext.HttpContext.User.Claims != null)
                {
                    // The user id travels in the sid claim and must parse as a long.
                    var userIdClaim = _httpContext.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid");
                    if (userIdClaim != null)
                    {
                        if (long.TryParse(userIdClaim.Value, out var userIdParsed))
                        {
                            _userId = userIdParsed;
                        };
                    }
                }
            }
            return _userId;
        }
    }
    /// <summary>
    /// Selects the account for this call and puts its key on the shared client. The client returned
    /// is the same shared instance, not a new one.
    /// </summary>
    private HttpClient BuildHttpClient(object param = null)
    {
        // Only request objects that derive from BaseAsaasRequest can steer which account key is
        // used. Anything else, including a null body or a plain string id, falls back to the
        // organization taken from the signed-in user's claims.
        if (param is not null 
            && (param is BaseAsaasRequest 
                || param.GetType() == typeof(BaseAsaasRequest) 
                || param.GetType().BaseType == typeof(BaseAsaasRequest)
                || (param.GetType().BaseType is not null 
                    && param.GetType().BaseType.BaseType == typeof(BaseAsaasRequest)) 
                || (param.GetType().BaseType is not null
                    && param.GetType().BaseType.BaseType is not null
                    && param.GetType().BaseType.BaseType.BaseType == typeof(BaseAsaasRequest))))
        {

            Console.WriteLine("Entrou na classe BuildHttpClient");

            var baseAsaasRequest = (BaseAsaasRequest)param;
            // An OrganizationId of 0 on the request means "not set", so the claim-derived
            // organization is used instead. The parent, root and user choices always come from the
            // request itself.
            SetOrganization(
                    baseAsaasRequest.OrganizationId == 0 ? OrganizationId : baseAsaasRequest.OrganizationId,
                    baseAsaasRequest.UseParentAccount,
                    baseAsaasRequest.UseRootAccount,
                    baseAsaasRequest.UserId);
        }
        else
        {
            SetOrganization(OrganizationId);
        }

        Console.WriteLine("access_token");

        // The HttpClient is held for the service's lifetime, so the access_token header carries
        // over from one request to the next. It is added when missing and replaced only when it
        // differs from the key just resolved. Without this, a call for one organization could go
        // out with the key chosen for an earlier call.
        if (!_httpClient.DefaultRequestHeaders.Contains("access_token"))
            _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("access_token", ApiKey);
        else
            if (_httpClient.DefaultRequestHeaders.GetValues("access_token").First() != ApiKey)
        {
            _httpClient.DefaultRequestHeaders.Remove("access_token");
            _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("access_token", ApiKey);
        }

        return _httpClient;
    }



    /// <summary>
    /// Picks a full API address from ASPNETCORE_ENVIRONMENT: Production goes to the live API,
    /// Staging and Development to the sandbox. Any other value, including an unset variable, goes
    /// to the mock address.
    /// </summary>
    private string GetBaseAddress()
    {
        switch (Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"))
        {
            case "Production":
                return baseAddress;

            case "Staging":
            case "Development":
                return baseSandboxAddress;

            default:
                return baseMockAddress;
        }
    }

    /// <summary>
    /// Read from the environment on every access, with a default of 0 when the variable is absent.
    /// It is the fallback parent account id, and one of the two keys used to match the root
    /// account.
    /// </summary>
    private long AsaasRootAccountId
    {
        get
        {
            return AppEnviromentService.GetEnvironmentVariable<long>("AsaasRootAccountId", "", false);
        }
    }
    /// <summary>
    /// Read from the environment on every access, with a default of 0 when absent. It is used only
    /// to find the root account by organization.
    /// </summary>
    private long RootOrganizationId
    {
        get
        {
            return AppEnviromentService.GetEnvironmentVariable<long>("RootOrganizationId", "", false);
        }
    }
    /// <summary>
    /// Apikey da conta gerada pelo asaas e definida na propria em "Integrações", utilizada para autenticar no asaas.
    /// </summary>
    protected string ApiKey { get; private set; }

    /// <summary>
    /// <para> Metodo para definir a qual conta serão feitos o envio da requisição. </para>
    /// </summary>
    /// <param name="organizationId"> Identificador da instituição. </param>
    /// <param name="useParentAccount"> Utiliza da conta paterna para realizar as operações. </param>
    /// <param name="useRootAccount"> Utiliza da conta paterna interna para realizar as operações. <see cref="RootOrganizationId"/> </param>
    public void SetOrganization(long organizationId, bool useParentAccount = false, bool useRootAccount = false, long? userId = null)
    {
        // The root account is chosen before any organization or user lookup, and both are ignored.
        // The row is matched by either RootOrganizationId or AsaasRootAccountId, so whichever row
        // the query returns first supplies the key.
        if (useRootAccount)
        {
            var rootOrganizationId = RootOrganizationId;
            var asaasRootAccountId = AsaasRootAccountId;

            var rootAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.OrganizationId == rootOrganizationId || x.Id == asaasRootAccountId);
            ApiKey = rootAccount.ApiKey;
            return;
        }


        // A user id from the authenticated claims wins over the userId passed in. The argument
        // only matters when there is no authenticated user, or the claim is missing or not
        // numeric.
        long? userIdLocal = UserId is not null ? UserId : userId;


        // The lookup first tries an account owned by this exact organization and user pair. When
        // userIdLocal is null this matches only accounts that have no user.
        var asaasAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.OrganizationId == organizationId && x.UserId == userIdLocal);

        if (asaasAccount == null)
        {
            // If the user has no account of their own, the organization-wide account (the one with
            // UserId null) is used.
            asaasAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.OrganizationId == organizationId && x.UserId == null);
            if (asaasAccount == null)
            {
                throw new InvalidOperationException("Conta não configurada corretamente.");
            }
        }

        // With useParentAccount, an account that points to a parent takes the parent's key. A
        // parent id that points to no existing row is treated as a configuration error.
        if (useParentAccount)
        {
            if (asaasAccount.AsaasParentAccountId != null)
            {
                var parentAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.Id == asaasAccount.AsaasParentAccountId.Value);
                if (parentAccount == null)
                {
                    throw new InvalidOperationException("Conta não configurada corretamente.");
                }

                ApiKey = parentAccount.ApiKey;
                Console.WriteLine("Checkpoint1");
                return;
            }
        }


        // With useParentAccount and no parent configured, the account whose Id equals
        // AsaasRootAccountId stands in as the parent. If that row is missing it is treated as a
        // configuration error.
        if (useParentAccount)
        {
            if (asaasAccount.AsaasParentAccountId == null)
            {
                var asaasMasterAccount = _asaasAccountRepository.Table.FirstOrDefault(x => x.Id == AsaasRootAccountId);
                if (asaasMasterAccount == null)
                {
                    throw new InvalidOperationException("Conta não configurada corretamente.");
                }
                ApiKey = asaasMasterAccount.ApiKey;
                Console.WriteLine("Checkpoint2");
                return;
            }
        }

        // This is reached only without useParentAccount, so the key of the account found by
        // organization and user is sent.
        ApiKey = asaasAccount.ApiKey;
        Console.WriteLine("Checkpoint3");
    }

    public override async Task OnPreRequest(HttpClient httpClient, string requestUriWithParam, object content = null)
    {
        // The base pre-request hook runs first, and the account key is then resolved from this
        // request's body. So every call re-selects its key, even though the same HttpClient is
        // shared.
        await base.OnPreRequest(httpClient, requestUriWithParam, content);
        BuildHttpClient(content);
    }

    protected override string GetQueryString(object obj)
    {
        var qs = base.GetQueryString(obj);

        // Every "dateCreated=" in the built query string becomes a greater-or-equal filter. For
        // example "dateCreated=X&limit=10" becomes "dateCreated[ge]=X&limit=10". A null query
        // string stays null.
        return qs?.Replace("dateCreated=", "dateCreated[ge]=");
    }


    /// <summary>
    /// The rate-limit values are read into a local response object only.
    /// </summary>
    public override Task OnRequestEnd(HttpResponseMessage response)
    {
        try
        {
            var exResult = new BaseAsaasResponse();

            // A header value that is missing or not a number leaves TryParse's output at 0. Any
            // exception from reading these headers is swallowed, so base.OnRequestEnd is always
            // reached.
            if (response.Headers.Contains("RateLimit-Limit"))
            {
                exResult.HasRateLimit = true;
                int.TryParse(response.Headers.GetValues("RateLimit-Limit").FirstOrDefault(), out var limit);
                exResult.RateLimitLimit = limit;
            }

            if (response.Headers.Contains("RateLimit-Limit"))
            {
                exResult.HasRateLimit = true;
                int.TryParse(response.Headers.GetValues("RateLimit-Remaining").FirstOrDefault(), out var remaing);
                exResult.RateLimitRemaining = remaing;
            }

            if (response.Headers.Contains("RateLimit-Limit"))
            {
                exResult.HasRateLimit = true;
                int.TryParse(response.Headers.GetValues("RateLimit-Reset").FirstOrDefault(), out var retorno);
                exResult.RateLimitReset = retorno;
            }
        }
        catch
        {
            // ignored
        }
        // The base end-of-request handling runs whether or not the rate-limit headers could be
        // read.
        return base.OnRequestEnd(response);
    }
    public override async Task<T> DeserializeResult<T>(HttpResponseMessage response)
    {
        var responseData = await response.Content.ReadAsStringAsync();
        // The response body is trimmed before deserializing so that trailing characters after the
        // JSON value do not reach the parser.
        responseData = ClearJsonData(responseData);
        var result = JsonConvert.DeserializeObject<T>(responseData, ResposeJsonSerializerSettings);
        return result;
    }

    /// <summary>
    /// Keeps the text up to and including the last '}' or ']', whichever comes later.
    /// </summary>
    private string ClearJsonData(string responseData)
    {
        // Anything after the last closing brace or bracket is dropped before parsing. For example,
        // "{\"a\":1}\r\n" becomes "{\"a\":1}". If neither character is present, Max gives -1, so
        // the slice is [..0] and the result is an empty string.
        var lastBracketIndex = responseData.LastIndexOf("}");
        var lastSquareBracketIndex = responseData.LastIndexOf("]");
        return responseData[..(Math.Max(lastBracketIndex, lastSquareBracketIndex) + 1)];
    }

    /// <summary>
    /// Central error path for every call made through this service.
    /// </summary>
    public override async Task OnRequestError(HttpResponseMessage response)
    {
        // The error body is read once and reused for the log, the tracking row and the exception
        // message.
        string error = await response.Content.ReadAsStringAsync();
        _logger.LogCritical(error);

        // The organization recorded here is the claim-derived one, not the OrganizationId carried
        // on the request body that chose the account key.
        var requestTracking = new Data.RequestConfigTracking
        {
            EventType = "",
            FinishedAt = DateTime.Now,
            HasError = true,
            OrganizationId = OrganizationId,
            RequestBody = response.RequestMessage?.Content == null ? null : await response.RequestMessage.Content.ReadAsStringAsync(),
            RequestCode = "",
            RequestUrl = response?.RequestMessage?.RequestUri?.AbsolutePath,
            StatusCode = (int)response.StatusCode,
            UserId = UserId,
            Response = error,
            TraceId = ""
        };

        // The tracking row is written before the exception is raised, so the failure is stored
        // even though the caller only sees the exception.
        await _requestConfigTrackingRepository.InsertAsync(requestTracking);

        // This always throws. A failed response never returns a deserialized result, and the
        // gateway's raw error body becomes the user-facing notification text with the original
        // status code.
        throw CYBEREL.DomainModel.Core.CustomExceptions.UserFriendlyException.Error(error, response.StatusCode, EnumMessageShowType.Notification, true);
    }

    #region Contas

    #region Criação de conta

    public async Task<AccountCreateResponse> AccountCreate(AccountCreateRequest account)
    {
        return await PostAsync<AccountCreateResponse>("/accounts", account);
    }

    public async Task<AccountGetListResponse> AccountRedefineApiKey(RedefineApiKeyRequest request)
    {
        return await PostAsync<AccountGetListResponse>("/accounts/redefineApiKey", request);
    }

    public async Task<ListPagedResponse<AccountWalletResponse>> AccountWallet(BaseAsaasRequest request)
    {
        return await GetAsync<ListPagedResponse<AccountWalletResponse>>("/wallets", request);
    }

    public async Task<ListPagedResponse<AccountGetListResponse>> AccountGetList(AccountGetListRequest getListRequest = null)
    {
        // A null filter is replaced with an empty one, so the listing runs with no filters.
        if (getListRequest == null)
        {
            getListRequest = new AccountGetListRequest();
        }

        return await GetAsync<ListPagedResponse<AccountGetListResponse>>("/accounts", getListRequest);
    }

    /// <summary>
    /// The request object is passed as the body only so that its organization, user and parent or
    /// root choice selects the account whose data is returned.
    /// </summary>
    public async Task<MyAccountResponse> MyAccountGet(BaseAsaasRequest request)
    {
        return await GetAsync<MyAccountResponse>("/myAccount/", request);
    }

    public async Task<PaymentCheckoutConfigUpdateResponse> MyAccountPaymentCheckoutConfigPost(PaymentCheckoutConfigUpdateRequest paymentCheckoutConfig)
    {
        return await PostAsync<PaymentCheckoutConfigUpdateResponse>("/myAccount/paymentCheckoutConfig/", paymentCheckoutConfig);
    }

    public async Task<PaymentCheckoutConfigResponse> MyAccountPaymentCheckoutConfigGet()
    {
        // No body is passed, so this always uses the account for the claim-derived organization
        // and user.
        return await GetAsync<PaymentCheckoutConfigResponse>("/myAccount/paymentCheckoutConfig/", null);
    }
    #endregion
    #endregion
    #region Bill (Pagamento de contas)

    /// <summary>
    /// Realiza o pagamento de uma conta com base no codigo de barras ou "digitable line".
    /// </summary>
    /// <param name="bill"></param>
    /// <returns><see cref="AsaasService.BillSimulate(BillSimulateRequest)"/> é recomendado a utilização de <see cref="AsaasService.BillSimulate(BillSimulateRequest)"/> para simular o pagamento da mesma.</returns>
    public async Task<BillCreateResponse> BillCreate(BillCreateRequest bill)
    {
        // The payment is debited from the account resolved from the request body.
        return await PostAsync<BillCreateResponse>("/bill", bill);
    }

    /// <summary>
    /// Simula o valor de juros da conta a ser paga com base na data da simulação
    /// </summary>
    /// <param name="bill"></param>
    /// <returns></returns>
    public async Task<BillSimulateResponse> BillSimulate(BillSimulateRequest bill)
    {
        return await PostAsync<BillSimulateResponse>("/bill/simulate", bill);
    }

    /// <summary>
    /// Recupera os dados de uma conta com base em seu identificador
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<BillGetIdentificadorResponse> BillGetById(string id)
    {
        // Calls that take only an id send no body, so the account is always chosen from the
        // signed-in user's claims.
        return await GetAsync<BillGetIdentificadorResponse>($"/bill/{id}");
    }

    /// <summary>
    /// Recupera a lista de contas paginada
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<BillGetIdentificadorResponse>> BillGet(int offset, int limit)
    {
        return await GetAsync<ListPagedResponse<BillGetIdentificadorResponse>>($"/bill?offset={offset}&limit={limit}");
    }

    /// <summary>
    /// Cancela o pagamento de uma conta agendada para pagamento futuro.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<BillCancelResponse> BillCancel(string id)
    {
        return await PostAsync<BillCancelResponse>($"/bill/{id}/cancel");
    }
    #endregion Bill (Pagamento de contas)

    #region CreditBureauReport (Consulta de Cadastro no Serasa)

    /// <summary>
    /// Solicita um relatório de consulta de cadastro no Serasa para consulta em tempo real
    /// </summary>
    /// <param name="creditBureauReport"></param>
    /// <returns></returns>
    public async Task<CreditBureauReportResponse> CreditBureauReportCreate(CreditBureauReportRequest creditBureauReport)
    {
        return await PostAsync<CreditBureauReportResponse>("/creditBureauReport", creditBureauReport);
    }

    /// <summary>
    /// Recupera os dados de uma consulta de cadastro a partir de seu identificador
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<CreditBureauReportGetResponse> CreditBureauReportGetById(string id)
    {
        return await GetAsync<CreditBureauReportGetResponse>($"/creditBureauReport/{id}");
    }

    /// <summary>
    /// Recupera a lista de consultas de cadastros a partir do período da solicitação a consulta paginada
    /// </summary>
    /// <returns></returns>
    public async Task<ListPagedResponse<CreditBureauReportGetResponse>> CreditBureauReportGetList(CreditBureauReportListRequest creditBureauReport)
    {
        return await GetAsync<ListPagedResponse<CreditBureauReportGetResponse>>($"/creditBureauReport?startDate={creditBureauReport.StartDate}&endDate={creditBureauReport.EndDate}&offset={creditBureauReport.Offset}&limit={creditBureauReport.Limit}");
    }
    #endregion Credit Bureau Report (Relatório do Credit Bureau)

    #region Customer (Cliente)

    /// <summary>
    /// Cria novo cliente
    /// </summary>
    /// <param name="customer"></param>
    /// <returns></returns>
    public async Task<CustomerCreateResponse> CustomerCreate(CustomerCreateRequest customer)
    {
        // The customer is created under the account resolved from the request body, and later
        // calls must resolve to that same account to find it.
        return await PostAsync<CustomerCreateResponse>("/customers", customer);
    }

    /// <summary>
    /// Recupera os dados de um cliente a partir de seu identificador
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<CustomerGetResponse> CustomerGet(string id)
    {
        return await GetAsync<CustomerGetResponse>($"/customers/{id}");
    }

    /// <summary>
    /// Recupera a lista de clientes paginada, podendo filtrar os resultados informando parâmetros como CPF/CNPJ, nome e e-mail exato do cliente, dentre outros
    /// </summary>
    /// <param name="customerGetListInput"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<CustomerGetListResponse>> CustomerGetList(CustomerGetListRequest customerGetListInput)
    {
        // Filter properties become the query string, with dateCreated sent as a lower bound.
        return await GetAsync<ListPagedResponse<CustomerGetListResponse>>("/customers", customerGetListInput);
    }

    /// <summary>
    /// Atualiza os dados de um cliente, caso seja informado um CPF ou CNPJ inválido é retornado um status code igual a 400. Caso contrário, os dados são atualizados e o retorno é dado com status code 200 e com os dados atualizados
    /// </summary>
    /// <param name="id"></param>
    /// <param name="customerUpdateInput"></param>
    /// <returns></returns>
    public async Task<CustomerUpdateResponse> CustomerUpdate(string id, CustomerUpdateRequest customerUpdateInput)
    {
        // Goes to the account resolved from the update body.
        return await PutAsync<CustomerUpdateResponse>($"/customers/{id}", customerUpdateInput);
    }

    /// <summary>
    /// Remove um cliente
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<DeleteOutput> CustomerDelete(string id, BaseAsaasRequest customerRequest)
    {
        // The request object lets the caller pick which organization's or user's account performs
        // the delete.
        return await DeleteAsync<DeleteOutput>($"/customers/{id}", customerRequest);
    }

    /// <summary>
    /// Restaura um cliente removido
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<CustomerRestoreResponse> CustomerRestore(string id, object contentRequest)
    {
        // The body only selects the account when it derives from BaseAsaasRequest; any other
        // object falls back to the claim-derived account.
        return await PostAsync<CustomerRestoreResponse>($"/customers/{id}/restore", contentRequest);
    }
    #endregion Customer (Cliente)

    #region Dados de Cadastro Fiscal da Instituição

    /// <summary>
    /// Criar os dados de cadastro fiscal da instituição
    /// </summary>
    /// <param name="customerFiscalInfo"></param>
    /// <returns></returns>
    public async Task<CustomerFiscalInfoCreateResponse> CustomerFiscalInfoCreate(CustomerFiscalInfoCreateRequest customerFiscalInfo)
    {
        return await PostAsync<CustomerFiscalInfoCreateResponse>($"/customerFiscalInfo", customerFiscalInfo);
    }

    /// <summary>
    /// Recupera os dados de cadastro fiscal da instituição
    /// </summary>
    /// <returns></returns>
    public async Task<CustomerFiscalInfoGetResponse> CustomerFiscalInfoGet()
    {
        return await GetAsync<CustomerFiscalInfoGetResponse>($"/customerFiscalInfo");
    }

    /// <summary>
    /// Recupera as opções de cadastro fiscal da instituição
    /// </summary>
    /// <returns></returns>
    public async Task<CustomerFiscalInfoGetResponse> CustomerFiscalInfoMunicipalOptionsGet()
    {
        return await GetAsync<CustomerFiscalInfoGetResponse>($"/customerFiscalInfo/municipalOptions");
    }
    #endregion

    #region Financial Transaction (Extrato de movimentações)

    /// <summary>
    /// Lista das transações financeiras do cliente em questão (chamada de /extract do asaas)
    /// </summary>
    /// <param name="financialTransaction"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<FinancialTransactionDataRequest>> FinancialTransactionGet(FinancialTransactionRequest financialTransaction)
    {
        // Filter properties become the query string through the base class.
        return await GetAsync<ListPagedResponse<FinancialTransactionDataRequest>>($"/financialTransactions", financialTransaction);
    }
    #endregion

    #region Installment (Parcelamento)

    /// <summary>
    /// Recupera os dados de um parcelamento. Apenas os dados do parcelamento, sem os dados de cada parcela/cobrança.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<InstallmentResponse> InstallmentGet(string id)
    {
        return await GetAsync<InstallmentResponse>($"/installments/{id}");
    }

    /// <summary>
    /// Recupera a lista de parcelamentos paginada
    /// </summary>
    /// <param name="installmentRequest"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<InstallmentResponse>> InstallmentGetList(InstallmentListRequest installmentRequest)
    {
        return await GetAsync<ListPagedResponse<InstallmentResponse>>($"/installments?offset={installmentRequest.Offset}&limit={installmentRequest.Limit}");
    }

    /// <summary>
    /// Remove um parcelamento e todas as suas cobranças vinculadas.
    /// Só é permitido remover parcelamentos que tenham as cobranças originais (que não foram originadas a partir da renegociação do parcelamento) sem pagamentos confirmados.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="removeRequest"></param>
    /// <returns></returns>
    public async Task<DeleteOutput> InstallmentRemove(string id, BaseAsaasRequest removeRequest)
    {
        // The removal goes to the account chosen by removeRequest.
        return await DeleteAsync<DeleteOutput>($"/installments/{id}", removeRequest);
    }

    /// <summary>
    /// Estorna todas as cobranças confirmadas vinculadas ao parcelamento.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<InstallmentReverseResponse> InstallmentReverse(string id)
    {
        return await PostAsync<InstallmentReverseResponse>($"/installments/{id}/refund");
    }

    #endregion Installment (Parcelamento)

    #region Invoice (Fatura)

    /// <summary>
    /// Cria uma fatura a partir dos dados informados
    /// A fatura será gerada como "Aguardando a data de emissão" quando for informado o campo effectiveDate com a data futura.
    /// Quando este campo não for informado ou for informado a data atual, a nota já será criada como "Aguardando processamento"
    /// </summary>
    /// <param name="invoice"></param>
    /// <returns></returns>
    public async Task<InvoiceSheduleResponse> InvoiceCreate(InvoiceSheduleRequest invoice)
    {
        // The invoice is created under the account resolved from the request body.
        return await PostAsync<InvoiceSheduleResponse>($"/invoices", invoice);
    }

    /// <summary>
    /// Atualiza parcialmente os dados da fatura. Apenas notas fiscais que estejam com o status "Aguardando a data de emissão" podem ser modificadas.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="invoice"></param>
    /// <returns></returns>
    public async Task<InvoiceUpdateResponse> InvoiceUpdate(string id, InvoiceUpdateRootRequest invoice)
    {
        return await PutAsync<InvoiceUpdateResponse>($"/invoices/{id}", invoice);
    }

    /// <summary>
    /// Recupera os dados de uma fatura
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<InvoiceOneResponse> InvoiceGetById(string id)
    {
        return await GetAsync<InvoiceOneResponse>($"/invoices/{id}");
    }

    /// <summary>
    /// Recupera a lista de faturas paginada
    /// </summary>
    /// <param name="invoice"></param>
    /// <returns></returns>
    public async Task<InvoiceListResponse> InvoiceGetList(InvoiceListRequest invoice)
    {
        return await GetAsync<InvoiceListResponse>($"/invoices?effectiveDate%5Bge%5D={invoice.effectiveDateGe}&effectiveDate%5Ble%5D={invoice.effectiveDateLe}&payment={invoice.payment}&installment={invoice.installment}&status={invoice.status}&offset={invoice.offset}&limit={invoice.limit}");
    }

    /// <summary>
    /// Emite a nota fiscal junto ao órgão municipal de cada cidade. A nota deve ter status igual a "Agendada" para ser emitida. 
    /// A nota será emitida automaticamente no dia definido em effectiveDate com valores definidos do serviço, caso a nota falhe na emissão automática, será tentado novamente.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<InvoiceIssueNoteResponse> InvoiceEmit(string id)
    {
        return await PostAsync<InvoiceIssueNoteResponse>($"/invoices/{id}/authorize", id);
    }

    /// <summary>
    /// Cancela uma nota fiscal. A nota deve ter status igual a "Agendada" ou "Aguardando processamento" ou "Ocorreu um erro" ou "Sucesso" para ser cancelada.
    /// Quando a nota for cancelada, se ela já estiver, "Sucesso", ela será cancelada junto ao ódgão municipal de cada cidade. 
    /// Caso a nota esteja agendada ou aguardando processamento, nenhuma requisição será enviada ao mesmo.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<InvoiceOneResponse> InvoiceCancel(string id)
    {
        return await PostAsync<InvoiceOneResponse>($"/invoices/{id}/cancel", id);
    }

    /// <summary>
    /// Recupera a lista dos serviços municipais com base na digitação da descrição.
    /// </summary>
    /// <param name="description"></param>
    /// <returns></returns>
    public async Task<InvoiceServicesListResponse> InvoiceMunicipalGetList(string description)
    {
        return await GetAsync<InvoiceServicesListResponse>($"/invoices/municipalServices?description=" + description);
    }
    #endregion

    #region Notification (Notificação)

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationReceivedGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationOverdueResponse> NotificationOverdueGet()
    {
        return await GetAsync<NotificationOverdueResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationSevenDaysAfterExpirationGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationTenDaysAfterExpirationGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationExpirationDayNoticeGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationBillingNoticeCreatedGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationBillingNoticeUpdateGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationDigitableLineGet()
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications");
    }

    /// <summary>
    /// notificação
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<NotificationReceivedResponse> NotificationGetById(string id)
    {
        return await GetAsync<NotificationReceivedResponse>($"/notifications/{id}");
    }
    #endregion

    #region Payment (Cobrança)

    /// <summary>
    /// Cria uma nova cobrança associada à um cliente
    /// </summary>
    /// <param name="asaasRequest"></param>
    /// <returns></returns>

    public async Task<TResponse> PaymentCreate<TRequest, TResponse>(BaseAsaasRequest<TRequest> asaasRequest)
    {
        // Sends the wrapper as the body, so the account is chosen from the wrapper's own
        // organization and account flags. TResponse is whatever shape the caller expects back from
        // the payment endpoint.
        return await PostAsync<TResponse>($"/payments", asaasRequest);
    }

    public async Task<PaymentCreateResponse> PaymentCreate(BaseAsaasRequest<IPaymentCreateRequest> asaasRequest)
    {
        // Same endpoint as the generic overload, with the response fixed to PaymentCreateResponse.
        return await PostAsync<PaymentCreateResponse>($"/payments", asaasRequest);
    }

    /// <summary>
    /// Cria uma nova cobrança associada à um cliente
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentCreateResponse> PaymentCreate(PaymentCreateRequest payment)
    {
        // The account is chosen from the request only if PaymentCreateRequest derives from
        // BaseAsaasRequest; otherwise the claim-derived account is used.
        return await PostAsync<PaymentCreateResponse>($"/payments", payment);
    }

    /// <summary>
    /// Cria uma nova cobrança associada à um cliente com cartão de crédito
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentCreditCardResponse> PaymentCreditCardCreate(PaymentCreditCardRequest payment)
    {
        return await PostAsync<PaymentCreditCardResponse>($"/payments", payment);
    }

    /// <summary>
    /// Cria uma nova cobrança parcelada associada à um cliente
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentInstallmentResponse> PaymentInstallmentCreate(PaymentInstallmentRequest payment)
    {
        return await PostAsync<PaymentInstallmentResponse>($"/payments", payment);
    }

    /// <summary>
    /// Cria uma nova cobrança com divisões associada à um cliente
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentSplitResponse> PaymentSplitCreate(PaymentSplitRequest payment)
    {
        return await PostAsync<PaymentSplitResponse>($"/payments", payment);
    }

    /// <summary>
    /// Recupera os dados de uma cobrança no Asaas, sem o status da resposta da antecipação. Para recuperar os dados juntamente com o status da resposta da antecipação é necessário utilizar a funcionalidade de Buscar uma cobrança com os dados exclusivos de antecipação.
    /// Nos campos message e originalMessage serão retornados as mensagens do adquirente de cartão de crédito. O conteúdo e quantidade dessas mensagens não é garantido e pode sofrer alterações sem aviso prévio.
    /// </summary>
    /// <returns></returns>
    public async Task<PaymentSingleChargeResponse> PaymentSingleChargeGet(string id, BaseAsaasRequest baseAsaasRequest)
    {
        // The extra request object exists only to pick the account that owns the charge.
        return await GetAsync<PaymentSingleChargeResponse>($"/payments/{id}", baseAsaasRequest);
    }

    /// <summary>
    /// Recupera a lista de cobranças paginada.O resultado retornado segue um padrão no nome das variáveis onde:
    /// antecipationDate: Data da confirmação da análise da antecipação (se houver)
    /// anticipated: Identifica se a cobrança foi originada de uma antecipação
    /// paymentDate: Data da efetivação do pagamento
    /// transferDate: Data início do processamento da operação, ocorre após a confirmação do pagamento
    /// creditDate: Data de efetivação do crédito do pagamento na conta
    /// estimatedCreditDate: Data para crédito de saldo, aplicável somente para pagamentos cartão de crédito. Não considera feriados e finais de semana.
    /// dueDate: Data original do pagamento, fornecida na criação da cobrança
    /// confirmedDate: Data da confirmação do pagamento (normalmente quando aguarda compensação bancária)
    /// paymentDate: Data da efetivação do pagamento
    /// clientPaymentDate: Data em que o cliente efetivou o pagamento
    /// </summary>
    /// <returns></returns>
    public async Task<ListPagedResponse<PaymentSingleChargeResponse>> PaymentSingleGetList(PaymentListRequest payment)
    {
        // Filter properties are turned into the query string by the base class, including the
        // dateCreated to dateCreated[ge] rewrite.
        return await GetAsync<ListPagedResponse<PaymentSingleChargeResponse>>($"/payments", payment);
    }

    /// <summary>
    /// Atualiza parcialmente os dados da cobrança
    /// Campos que afetam o valor da cobraça, como o value e todos aqueles envolvidos em calculos de multas, juros e desconto, do mesmo valor devem ser atualizados de uma só vez. Se apenas um desses campos for enviado para atualização o valor da cobrança não será atualizado. Para atualizar o valor da cobrança, estes campos devem ser enviados obrigatoriamente: value, interest, fine, discount.
    /// Existem dois campos que não compõem o objeto principal, porém fazem referência ao valor da cobrança: onlyCreditCard e externalReference. Estes campos por si só atualizam o valor da cobrança e não precisam ser enviados em conjunto.
    /// Na alteração de um pagamento parcelado as propriedades refentes ao parcelamento do pagamento não podem ser atualizadas.
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentUpdateResponse> PaymentUpdate(string id, PaymentSplitRequest payment)
    {
        // The update is sent with POST to the charge's own path.
        return await PostAsync<PaymentUpdateResponse>($"/payments/" + id, payment);
    }


    public async Task<PaymentSingleChargeResponse> PaymentUpdate(string id, PaymentCreateRequest payment)
    {
        return await PostAsync<PaymentSingleChargeResponse>($"/payments/" + id, payment);
    }

    /// <summary>
    /// Remove uma cobrança. Cobranças originadas através da funcionalidade parcelamentos não podem ser removidas individualmente. Caso a cobrança que deseja remover seja originada de um parcelamento, será preciso removê-lo.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<DeleteOutput> PaymentRemove(string id, BaseAsaasRequest paymentRequest)
    {
        // Removal goes to the account picked by paymentRequest, which must be the account that
        // owns the charge.
        return await DeleteAsync<DeleteOutput>($"/payments/" + id, paymentRequest);
    }

    /// <summary>
    /// Restaura uma cobrança removida.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<PaymentRestaureResponse> PaymentRestaure(string id, PaymentRestaureResponse paymentRestaureResponse)
    {
        return await PostAsync<PaymentRestaureResponse>($"/payments/" + id + "/restore", paymentRestaureResponse);
    }

    /// <summary>
    /// Estorna uma cobrança apenas no Asaas, caso já tenha sido autorizada a impressão do boleto, a baixa no registro NÃO ocorrerá. Para realizar o estorno na adquirente o valor total deve ser enviado no campo value da requisição.
    /// Pagamentos com cartão de crédito podem ser estornados via API somente nos 60 dias após sua confirmação.
    /// Os débitos serão lançados na conta Asaas associada ao responsável pelo pagamento.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="paymentReverseRequest"></param>
    /// <returns></returns>
    public async Task<PaymentReverseResponse> PaymentReverse(string id, PaymentReverseRequest paymentReverseRequest)
    {
        return await PostAsync<PaymentReverseResponse>($"/payments/" + id + "/refund", paymentReverseRequest);
    }

    /// <summary>
    /// Recupera o QRCode para pagamento via PIX
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<PaymentIdentificationFieldResponse> PaymentPixQrCodeGet(string id)
    {
        return await GetAsync<PaymentIdentificationFieldResponse>($"/payments/" + id + "/pixQrCode");
    }

    /// <summary>
    /// Confirma o recebimento em dinheiro de um pagamento
    /// </summary>
    /// <param name="id"></param>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<PaymentReceiveInCashResponse> PaymentReceiveInCashConfirm(string id, PaymentReceiveInCashRequest payment)
    {
        return await PostAsync<PaymentReceiveInCashResponse>($"/payments/" + id + "/receiveInCash", payment);
    }

    /// <summary>
    /// Estorna a confirmação do recebimento em dinheiro de um pagamento
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<PaymentReceiveInCashResponse> PaymentUndoReceivedInCash(string id)
    {
        return await PostAsync<PaymentReceiveInCashResponse>($"/payments/" + id + "/undoReceivedInCash");
    }

    /// <summary>
    /// <para>Recupera a linha digitável e código de barras de uma cobrança no Asaas. Somente será possível recuperar caso a cobrança esteja aguardando o pagamento.</para>
    /// <para>Em caso de cobranças pagas/canceladas ou qualquer outro status, não é possível recuperar o código de barras. Cobranças vencidas não podem ser pagas. Sendo necessário a regeneração da mesma com o identificador do cliente.</para>
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<PaymentIdentificationFieldResponse> PaymentIdentificationFieldGet(string id)
    {
        return await GetAsync<PaymentIdentificationFieldResponse>($"/payments/" + id + "/identificationField");
    }

    #endregion Payment (Cobrança)

    #region Recoveries (Negativação)

    /// <summary>
    /// Cria uma negativação para a cobrança em questão, sendo ela apenas possível para as cobranças do tipo cartão de crédito ou boleto, em status pendente.
    /// </summary>
    /// <param name="recoverie"></param>
    /// <returns></returns>
    public async Task<RecoveriesResponse> RecoverieCreate(RecoveriesRequest recoverie)
    {
        // The dunning is created under the account resolved from the request body, which should be
        // the account that owns the charge.
        return await PostAsync<RecoveriesResponse>($"/paymentDunnings", recoverie);
    }

    /// <summary>
    /// Realiza o cálculo de encargos da negativação. ATENÇÃO: esta é apenas uma simulação, portanto nenhum encargo é realmente aplicado.
    /// </summary>
    /// <param name="payment"></param>
    /// <returns></returns>
    public async Task<RecoveriesSimulateResponse> RecoverieSimulate(string payment)
    {
        return await PostAsync<RecoveriesSimulateResponse>($"/paymentDunnings/simulate", new { payment });
    }

    /// <summary>
    /// Pesquisa a negativação por ID único. Base de endpoint: api.asaas.com/api/v3/
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<RecoveriesGetOnlyResponse> RecoverieGetById(string id)
    {
        return await GetAsync<RecoveriesGetOnlyResponse>($"/paymentDunnings/{id}");
    }

    /// <summary>
    /// busca em lote com as informações da negativação, informando o id único.
    ///
    /// </summary>
    /// <param name="recoverie"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<RecoveriesGetOnlyResponse>> RecoverieGetList(RecoveriesGetListRequest recoverie)
    {
        return await GetAsync<ListPagedResponse<RecoveriesGetOnlyResponse>>($"/paymentDunnings?status={recoverie.Status}&type={recoverie.Type}&payment={recoverie.Payment}&requestStartDate={recoverie.RequestStartDate}&requestEndDate={recoverie.RequestEndDate}&offset={recoverie.Offset}&limit={recoverie.Limit}");
    }

    /// <summary>
    /// Lista o histórico de movimentações da negativação referente a um cliente. Base de endpoint: api.asaas.com/api/v3/
    /// </summary>
    /// <param name="id"></param>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    /// <returns></returns>
    public async Task<RecoveriesGetListHistoryResponse> RecoveriesGetListHistory(string id, int offset, int limit)
    {
        return await GetAsync<RecoveriesGetListHistoryResponse>($"/paymentDunnings/{id}/history?offset={offset}&limit={limit}");
    }

    /// <summary>
    /// Pagamentos parciais disponíveis para a negativação. Base de endpoint: api.asaas.com/api/v3/
    /// </summary>
    /// <param name="id"></param>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    /// <returns></returns>
    public async Task<RecoveriesAvailableListResponse> RecoveriesAvailableListGet(string id, int offset, int limit)
    {
        return await GetAsync<RecoveriesAvailableListResponse>($"/paymentDunnings/{id}/partialPayments?offset={offset}&limit={limit}");
    }

    /// <summary>
    /// Pagamentos disponíveis com o tipo de débitos disponíveis para negativação. Base de endpoint: api.asaas.com/api/v3/
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    /// <returns></returns>
    public async Task<RecoveriesAvailableTypeListResponse> RecoveriesAvailableTypeListGet(int offset, int limit)
    {
        return await GetAsync<RecoveriesAvailableTypeListResponse>($"/paymentDunnings/paymentsAvailableForDunning?offset={offset}&limit={limit}");
    }

    /// <summary>
    /// Reenvio de documentos da negativação. Base de endpoint: api.asaas.com/api/v3/
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<RecoveriesResendDocsResponse> RecoveriesResendDocsCreate(string id)
    {
        return await PostAsync<RecoveriesResendDocsResponse>($"/paymentDunnings/{id}/documents", id);
    }

    /// <summary>
    /// Cancela a negativação (caso possível)
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<RecoveriesCancelResponse> RecoveriesCancelCreate(string id)
    {
        return await PostAsync<RecoveriesCancelResponse>($"/paymentDunnings/{id}/cancel", id);
    }

    #endregion

    #region PaymentInstallments (Parcelamentos de Cobranças)

    public void PaymentInstallmentsCreate()
    {
    }

    public void PaymentInstallmentsGet()
    {
    }

    public void PaymentInstallmentsGetList()
    {
    }

    public void PaymentInstallmentsUpdate()
    {
    }

    public void PaymentInstallmentsDelete()
    {
    }

    public void PaymentInstallmentsRestore()
    {
    }
    #endregion PaymentInstallments (Parcelamentos de Cobranças)

    #region ReceivableAnticipation (Antecipação de recebíveis)

    /// <summary>
    /// Cria uma solicitação de antecipação de recebíveis já simulada/reservada anteriormente.
    /// </summary>
    /// <param name="receivableAnticipation"></param>
    /// <returns></returns>
    public async Task<ReceivableAnticipationResponse> ReceivableAnticipationCreate(ReceivableAnticipationRequest receivableAnticipation)
    {
        // The anticipation request goes to the account resolved from the body.
        return await PostAsync<ReceivableAnticipationResponse>($"/anticipations", receivableAnticipation);
    }

    /// <summary>
    /// Simula uma solicitação de antecipação de recebíveis.Um tempo de 15 minutos de validade é reservado para os parâmetros informados.
    /// Caso seja cancelada não poderá ser efetivada, enviar cancel = true na requisição para cancelar. Não há retorno, responde apenas com status.
    /// </summary>
    /// <param name="receivableAnticipation"></param>
    /// <returns></returns>
    public async Task<ReceivableAnticipationSimulateResponse> ReceivableAnticipationSimulate(ReceivableAnticipationSimulateRequest receivableAnticipation)
    {
        // The simulation goes to the same account resolution path, so simulating and creating
        // should use the same organization settings.
        return await PostAsync<ReceivableAnticipationSimulateResponse>($"/anticipations/simulate", receivableAnticipation);
    }

    /// <summary>
    /// Recupera os dados de uma solicitação de antecipação de recebíveis.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<ReceivableAnticipationGetResponse> ReceivableAnticipationGet(string id)
    {
        return await GetAsync<ReceivableAnticipationGetResponse>($"/anticipations/{id}");
    }

    /// <summary>
    /// <para>Recupera a lista de solicitações de antecipação de recebíveis paginada</para>
    /// </summary>
    /// <param name="receivableAnticipation"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<ReceivableAnticipationGetResponse>> ReceivableAnticipationGetList(ReceivableAnticipationListRequest receivableAnticipation)
    {
        return await GetAsync<ListPagedResponse<ReceivableAnticipationGetResponse>>($"/anticipations?payment={receivableAnticipation.Payment}&installment={receivableAnticipation.Installment}&status={receivableAnticipation.Status}&offset={receivableAnticipation.Offset}&limit={receivableAnticipation.Limit}");
    }

    #endregion

    #region Subscription (Assinatura)

    /// <summary>
    /// Cria uma nova assinatura associada à um cliente
    /// </summary>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<SubscriptionCreateResponse> SubscriptionCreate(SubscriptionCreateRequest subscription)
    {
        // The subscription belongs to the account resolved from the request body.
        return await PostAsync<SubscriptionCreateResponse>($"/subscriptions", subscription);
    }

    /// <summary>
    /// Recupera os dados de uma assinatura. Para recuperar os dados de uma assinatura paga através de cartão de crédito, envie o campo creditCard.creditCardToken.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscriptionRequest"></param>
    /// <returns></returns>
    public async Task<SubscriptionRecoverResponse> SubscriptionGet(string id, BaseAsaasRequest subscriptionRequest)
    {
        // The account is picked by subscriptionRequest; a subscription is only found under the
        // account that created it.
        return await GetAsync<SubscriptionRecoverResponse>($"/subscriptions/{id}", subscriptionRequest);
    }

    /// <summary>
    /// Recupera a lista de assinaturas paginada
    /// </summary>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<SubscriptionListDataResponse>> SubscriptionGetList(SubscriptionListRequest subscription)
    {
        // Any dateCreated filter is sent as a lower bound because of the query string rewrite.
        return await GetAsync<ListPagedResponse<SubscriptionListDataResponse>>($"/subscriptions", subscription);
    }

    /// <summary>
    /// Recupera a lista de cobranças de uma assinatura paginada
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscriptionRequest"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<SubscriptionPaymentListResponse>> SubscriptionPaymentGetList(string id, BaseAsaasRequest subscriptionRequest)
    {
        return await GetAsync<ListPagedResponse<SubscriptionPaymentListResponse>>($"/subscriptions/{id}/payments", subscriptionRequest);
    }

    /// <summary>
    /// Cria uma nova assinatura associada à um cliente com cartão de crédito
    /// </summary>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<SubscriptionCreditCardResponse> SubscriptionCreditCardCreate(SubscriptionCreditCardRequest subscription)
    {
        // Same endpoint as SubscriptionCreate; the card data in the body is what makes it
        // different.
        return await PostAsync<SubscriptionCreditCardResponse>($"/subscriptions", subscription);
    }

    /// <summary>
    /// Atualiza a assinatura
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscriptionUpdateRequest"></param>
    /// <returns></returns>
    public async Task<SubscriptionUpdateResponse> SubscriptionUpdate(string id, SubscriptionUpdateRequest subscriptionUpdateRequest)
    {
        // The update is sent with POST to the subscription's own path.
        return await PostAsync<SubscriptionUpdateResponse>($"/subscriptions/" + id, subscriptionUpdateRequest);
    }

    /// <summary>
    /// RRemove uma assinatura.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<SubscriptionRemoveResponse> SubscriptionDelete(string id, BaseAsaasRequest subscriptionRequest)
    {
        return await DeleteAsync<SubscriptionRemoveResponse>($"/subscriptions/" + id, subscriptionRequest);
    }

    /// <summary>
    /// Lista todoas as cobranças de uma assinatura
    /// </summary>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<InvoiceOneResponse>> SubscriptionPaymentGetById(SubscriptionPaymentGetRequest subscription)
    {
        return await GetAsync<ListPagedResponse<InvoiceOneResponse>>($"/subscriptions/{subscription.Id}/invoices?offset={subscription.Offset}&limit={subscription.Limit}&status={subscription.Status}");
    }

    #endregion

    #region SubscriptionConfiguration (Configuração de NFS-e da Assinatura)

    /// <summary>
    /// Cria a configuração de emissão da nota da assinatura
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<SubscriptionConfigurationCreateResponse> SubscriptionConfigurationCreate(string id, SubscriptionConfigurationCreateRequest subscription)
    {
        return await PostAsync<SubscriptionConfigurationCreateResponse>($"/subscriptions/{id}/invoiceSettings", subscription);
    }

    /// <summary>
    /// Atualiza a configuração de emissão da nota da assinatura
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscription"></param>
    /// <returns></returns>
    public async Task<SubscriptionConfigurationCreateResponse> SubscriptionConfigurationUpdate(string id, SubscriptionConfigurationCreateRequest subscription)
    {
        return await PostAsync<SubscriptionConfigurationCreateResponse>($"/subscriptions/{id}/invoiceSettings", subscription);
    }

    /// <summary>
    /// Recupera a configuração de emissão da nota da assinatura.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="subscriptionRequest"></param>
    /// <returns></returns>
    public async Task<SubscriptionConfigurationGetResponse> SubscriptionConfigurationGet(string id, BaseAsaasRequest subscriptionRequest)
    {
        // The account that owns the subscription is chosen by subscriptionRequest.
        return await GetAsync<SubscriptionConfigurationGetResponse>($"/subscriptions/{id}/invoiceSettings", subscriptionRequest);
    }

    /// <summary>
    /// Remove a configuração de emissão da nota da assinatura
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<SubscriptionConfigurationRemoveResponse> SubscriptionConfigurationRemove(string id, BaseAsaasRequest subscriptionRequest)
    {
        // The account is chosen by subscriptionRequest before the settings are removed.
        return await DeleteAsync<SubscriptionConfigurationRemoveResponse>($"/subscriptions/" + id + "/invoiceSettings", subscriptionRequest);
    }

    #endregion

    #region Transfer (Transferências)

    /// <summary>
    /// Recupera o saldo atual da conta.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public async Task<BalanceResponse> GetCurrentBalance(BaseAsaasRequest request)
    {
        // The balance returned belongs to whichever account the request resolves to. That can be
        // the parent or root account when those flags are set.
        return await GetAsync<BalanceResponse>("/finance/getCurrentBalance", request);
    }

    /// <summary>
    /// Iniciar uma transferência para conta bancária (ex.: TED), as transferências são feitas em uma fila de processamento, deste modo devem existir saldo livre na conta antes da chamada deste recurso, 
    /// caso contrário uma mensagem de erro será dada ao executar esta requisição.
    /// Caso tenha restrição de apenas uma chave de API na conta do cliente, esta requisição falhará caso ocorra chamada a mesma em paralelo.  
    /// </summary>
    /// <param name="transfer"></param>
    /// <returns></returns>
    public async Task<TransferResponse> TransferBank(TransferRequest transfer)
    {
        // The transfer is drawn from the account resolved from the request body, so the
        // organization and parent or root flags decide whose balance is debited.
        return await PostAsync<TransferResponse>($"/transfers", transfer);
    }

    /// <summary>
    /// Iniciar uma transferência para outra conta na Asaas, isto fará com que o valor seja imediatamente disponibilizado para o usuário destino. 
    /// As transferências destinadas a outras contas Asaas não requerem confirmação manual no Painel, independente da configuração na conta de origem.
    /// Adicionalmente por se tratar de uma transferência interna não será descontado o valor de taxa de TED da conta de origem. 
    /// Caso tenha restrição de apenas uma chave de API na conta do cliente, esta requisição falhará caso ocorra chamada à mesma em paralelo.  
    /// </summary>
    /// <param name="transfer"></param>
    /// <returns></returns>
    public async Task<TransferResponse> TransferAccountAsaas(TransferAsaasRequest transfer)
    {
        // Same endpoint as a bank transfer; the body's shape tells the two kinds apart.
        return await PostAsync<TransferResponse>($"/transfers", transfer);
    }

    /// <summary>
    /// Recupera os dados de uma transferência a partir de seu identificador.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<TransferResponse> TransferSingleGet(string id)
    {
        return await GetAsync<TransferResponse>($"/transfers/{id}");
    }

    /// <summary>
    /// <para>Recupera a lista de transferências paginada</para>
    /// <para>false = Status ONLY TRANSFERS NOT DONE.</para>
    /// <para>PENDING = Pending.</para>
    /// <para>BANK_PROCESSING = Being processes to send to the bank (BACEN), may fail and proceed to SLC.</para>
    /// <para>DONE = Done.</para>
    /// <para>CANCELLED = Canceled.</para>
    /// <para>FAILED = Failed on transfer to bank(BACEN).</para>
    /// <para>SLC = sent to SLC (If the bank account is not identified by the bank/BACEN).</para>
    /// </summary>
    /// <param name="transferListRequest"></param>
    /// <returns></returns>
    public async Task<ListPagedResponse<TransferResponse>> TransferGetList(TransferListRequest transferListRequest)
    {
        // Any dateCreated filter is sent as a lower bound because of the query string rewrite.
        return await GetAsync<ListPagedResponse<TransferResponse>>($"/transfers", transferListRequest);
    }

    #endregion

    #region Webhook (Notificações)

    /// <summary>
    /// Atualiza os dados de configuração de notificação via webhook da conta.
    /// </summary>
    /// <param name="webhook"></param>
    /// <returns></returns>
    public async Task<WebhookUpdateResponse> WebhookUpdate(WebhookUpdateRequest webhook)
    {
        // The webhook configuration is changed on the account resolved from the request, so the
        // same organization settings must be used when reading it back.
        return await PostAsync<WebhookUpdateResponse>($"/webhook", webhook);
    }

    /// <summary>
    /// Recupera os dados de configuração de notificação via webhook da conta.  
    /// </summary>
    /// <returns></returns>
    public async Task<WebhookGetResponse> WebHookGet(BaseAsaasRequest requestPayload)
    {
        // Reads the configuration of the account chosen by requestPayload.
        return await GetAsync<WebhookGetResponse>($"/webhook", requestPayload);
    }

    /// <summary>
    /// Recupera os dados de configuração de notificação de nota fiscal via webhook da conta
    /// </summary>
    /// <returns></returns>
    public async Task<WebhookGetResponse> WebHookInvoiceGet(BaseAsaasRequest requestPayload)
    {
        return await GetAsync<WebhookGetResponse>("/webhook/invoice", requestPayload);
    }

    /// <summary>
    /// Atualiza os dados de configuração de notificação de nota fiscal via webhook da conta
    /// </summary>
    /// <param name="webhook"></param>
    /// <returns></returns>
    public async Task<WebhookUpdateResponse> WebhookInvoiceUpdate(WebhookUpdateRequest webhook)
    {
        // Writes the invoice webhook of the account resolved from the request body.
        return await PostAsync<WebhookUpdateResponse>($"/webhook/invoice", webhook);
    }

    /// <summary>
    /// Recupera os dados de configuração de notificação de transferências via webhook da conta
    /// </summary>
    /// <returns></returns>
    public async Task<WebhookGetResponse> WebHookTransferGet(BaseAsaasRequest requestPayload)
    {
        return await GetAsync<WebhookGetResponse>("/webhook/transfer", requestPayload);
    }

    /// <summary>
    /// Atualiza os dados de configuração de notificação de transferências via webhook da conta
    /// </summary>
    /// <param name="webhook"></param>
    /// <returns></returns>
    public async Task<WebhookUpdateResponse> WebhookTransferUpdate(WebhookUpdateRequest webhook)
    {
        // Writes the transfer webhook of the account resolved from the request body.
        return await PostAsync<WebhookUpdateResponse>($"/webhook/transfer", webhook);
    }

    #endregion

    /// <summary>
    /// Atualiza os dados de configuração de nota fiscal via webhook da conta
    /// </summary>
    /// <param name="webhook"></param>
    /// <returns></returns>
    public async Task<WebhookUpdateResponse> WebhookCreate(WebhookUpdateRequest webhook)
    {
        // Uses the same invoice webhook path as WebhookInvoiceUpdate.
        return await PostAsync<WebhookUpdateResponse>($"/webhook/invoice", webhook);
    }

    /// <summary>
    /// Recupera os dados de configuração de notificação de nota fiscal via webhook da conta
    /// </summary>
    /// <returns></returns>
    public async Task<WebhookGetResponse> WebHookInvoiceGet(string url)
    {
        // No body is sent, so the claim-derived account is always used.
        return await GetAsync<WebhookGetResponse>("/webhook/invoice");
    }
}
