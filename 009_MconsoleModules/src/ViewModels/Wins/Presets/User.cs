using Mconsole.RBAC.Interface;
using Prism.Ioc;

namespace Mconsole.Modules.ViewModels.Wins.Presets
{
    /// <summary>
    /// The signed-in user as the operate check names it (User.Register): the program's user service.
    /// </summary>
    public static class User
    {
        public static UserRegister Register => new UserRegister(ContainerLocator.Container?.Resolve<IUserService>());
    }

    public class UserRegister
    {
        private readonly IUserService _users;

        public UserRegister(IUserService users)
        {
            _users = users;
        }

        /// <summary>
        /// Accepts only the signed-in user's own password.
        /// </summary>
        public ValidateResult ValidatePassWord(string password)
        {
            string name = _users?.CurrentUser?.Username;
            if (name == null)
                return new ValidateResult { IsSuccess = false, Message = "请先登录" };
            return _users.Login(name, password ?? string.Empty)
                ? new ValidateResult { IsSuccess = true }
                : new ValidateResult { IsSuccess = false, Message = "密码错误" };
        }
    }

    public class ValidateResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }

    public partial class OperateValidateViewModel
    {
        /// <summary>Where the program keeps the last operate check's outcome.</summary>
        private OperateValidateState application => OperateValidateState.Current;
    }

    public class OperateValidateState
    {
        public static OperateValidateState Current { get; } = new OperateValidateState();

        public bool ValidateOK { get; set; }
    }
}
