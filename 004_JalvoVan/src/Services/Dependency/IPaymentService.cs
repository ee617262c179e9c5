/*
 * Starts payment terminal operations whose results come back through a callback instead of a
 * return value: a payment with one provider and login, logout and transactions with another, plus
 * closing the application.
 */
using System;

namespace JalvoVan.Services.Dependency
{
    public interface IPaymentService
    {
        void StartYavinPayment(PaymentRequest paymentRequest, Action<PaymentResponse> callback);

        void StartNeptingLogin(NeptingLoginRequest loginRequest, Action<NeptingLoginResponse> callback);

        void StartNeptingLogout(NeptingLogoutRequest logoutRequest, Action<NeptingLogoutResponse> callback);

        void StartNeptingTransaction(NeptingTransactionRequest transactionRequest, Action<NeptingTransactionResponse> callback);

        void CloseApplication();
    }
}
