/*
 * Validates login credentials: the password must be non-empty, and the email must be non-empty and
 * pass FluentValidation's AspNetCoreCompatible check, a loose test based on the '@' sign rather
 * than a full address pattern.
 */
using PelviTec.Common.Model;
using FluentValidation;

namespace PelviTec.Core.Validaciones
{
    public class CredencialAuthValidacion : AbstractValidator<CredencialModel>
    {
        public CredencialAuthValidacion()
        {
            RuleFor(pass => pass.Password).NotEmpty().WithMessage("La contraseña es requerida");
            RuleFor(usuario => usuario.Email).NotEmpty().WithMessage("El Usuario (Email) es requerido").EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage("El Usuario (Email) debe ser un correo valido");
        }
    }
}
