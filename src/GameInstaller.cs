/*
 * Every script that the container injects with ILanguageService gets the same LanguageService
 * instance.
 */
using AssemblyCSharp;
using Zenject;

public class GameInstaller : MonoInstaller
{
	public override void InstallBindings()
	{
		Container.Bind<ILanguageService>().To<LanguageService>().AsSingle();
	}
}
