using Welletec.Polynom.Wrapper.Extensions.Security;
using Welletec.Polynom.Wrapper.Extensions.Security.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// Interface for those objects that have access to a list of departments - companies and departments
	/// </summary>
	/// <remarks>
	/// This interface is used only as a base interface for other interfaces.
	/// </remarks>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDepartmentOwner : IApiObject
	{
		/// <summary>
		/// Gets a wrapper object corresponding to the selected department owner.
		/// </summary>
		Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartmentOwner WrapperDepartmentOwner { get; }
	}
}
